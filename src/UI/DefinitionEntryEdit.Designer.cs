using Definition.UI;
namespace Definition.UI
{
  partial class DefinitionEntryEdit
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_lbName = new System.Windows.Forms.Label();
      this.m_lbDescription = new System.Windows.Forms.Label();
      this.m_lbID = new System.Windows.Forms.Label();
      this.m_tbId = new System.Windows.Forms.TextBox();
      this.m_tbName = new System.Windows.Forms.TextBox();
      this.m_tbDescription = new System.Windows.Forms.TextBox();
      this.m_bnOk = new System.Windows.Forms.Button();
      this.m_bnCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // m_lbName
      // 
      this.m_lbName.AutoSize = true;
      this.m_lbName.Location = new System.Drawing.Point(12, 50);
      this.m_lbName.Name = "m_lbName";
      this.m_lbName.Size = new System.Drawing.Size(38, 13);
      this.m_lbName.TabIndex = 5;
      this.m_lbName.Text = "NAME";
      // 
      // m_lbDescription
      // 
      this.m_lbDescription.AutoSize = true;
      this.m_lbDescription.Location = new System.Drawing.Point(12, 76);
      this.m_lbDescription.Name = "m_lbDescription";
      this.m_lbDescription.Size = new System.Drawing.Size(80, 13);
      this.m_lbDescription.TabIndex = 6;
      this.m_lbDescription.Text = "DESCRIPTION";
      // 
      // m_lbID
      // 
      this.m_lbID.AutoSize = true;
      this.m_lbID.Location = new System.Drawing.Point(12, 24);
      this.m_lbID.Name = "m_lbID";
      this.m_lbID.Size = new System.Drawing.Size(18, 13);
      this.m_lbID.TabIndex = 4;
      this.m_lbID.Text = "ID";
      // 
      // m_tbId
      // 
      this.m_tbId.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.m_tbId.Location = new System.Drawing.Point(119, 21);
      this.m_tbId.Name = "m_tbId";
      this.m_tbId.Size = new System.Drawing.Size(280, 20);
      this.m_tbId.TabIndex = 3;
      // 
      // m_tbName
      // 
      this.m_tbName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.m_tbName.Location = new System.Drawing.Point(119, 47);
      this.m_tbName.Name = "m_tbName";
      this.m_tbName.Size = new System.Drawing.Size(280, 20);
      this.m_tbName.TabIndex = 1;
      // 
      // m_tbDescription
      // 
      this.m_tbDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.m_tbDescription.Location = new System.Drawing.Point(119, 73);
      this.m_tbDescription.Name = "m_tbDescription";
      this.m_tbDescription.Size = new System.Drawing.Size(280, 20);
      this.m_tbDescription.TabIndex = 2;
      // 
      // m_bnOk
      // 
      this.m_bnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_bnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.m_bnOk.Location = new System.Drawing.Point(243, 103);
      this.m_bnOk.Name = "m_bnOk";
      this.m_bnOk.Size = new System.Drawing.Size(75, 23);
      this.m_bnOk.TabIndex = 6;
      this.m_bnOk.Text = "OK";
      this.m_bnOk.UseVisualStyleBackColor = true;
      // 
      // m_bnCancel
      // 
      this.m_bnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.m_bnCancel.Location = new System.Drawing.Point(324, 103);
      this.m_bnCancel.Name = "m_bnCancel";
      this.m_bnCancel.Size = new System.Drawing.Size(75, 23);
      this.m_bnCancel.TabIndex = 7;
      this.m_bnCancel.Text = "CANCEL";
      this.m_bnCancel.UseVisualStyleBackColor = true;
      // 
      // DefinitionEntryEdit
      // 
      this.AcceptButton = this.m_bnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.m_bnCancel;
      this.ClientSize = new System.Drawing.Size(411, 138);
      this.Controls.Add(this.m_bnCancel);
      this.Controls.Add(this.m_bnOk);
      this.Controls.Add(this.m_tbDescription);
      this.Controls.Add(this.m_tbName);
      this.Controls.Add(this.m_tbId);
      this.Controls.Add(this.m_lbID);
      this.Controls.Add(this.m_lbDescription);
      this.Controls.Add(this.m_lbName);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.Name = "DefinitionEdit";
      this.Text = "EDIT_CLASSIFICATIONDEFINITION";      
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label m_lbName;
    private System.Windows.Forms.Label m_lbDescription;
    private System.Windows.Forms.Label m_lbID;
    private System.Windows.Forms.TextBox m_tbId;
    private System.Windows.Forms.TextBox m_tbName;
    private System.Windows.Forms.TextBox m_tbDescription;
    private System.Windows.Forms.Button m_bnOk;
    private System.Windows.Forms.Button m_bnCancel;

  }
}
