namespace Definition.UI
{
    partial class DefinitionTreeView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView m_tv;
        private System.Windows.Forms.TextBox m_tbSearch;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_tv = new System.Windows.Forms.TreeView();
            m_tbSearch = new System.Windows.Forms.TextBox();
            SuspendLayout();
            // 
            // m_tv
            // 
            m_tv.AllowDrop = true;
            m_tv.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            m_tv.CheckBoxes = true;
            m_tv.Location = new System.Drawing.Point(0, 0);
            m_tv.Name = "m_tv";
            m_tv.Size = new System.Drawing.Size(320, 437);
            m_tv.TabIndex = 1;
            m_tv.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(m_tv_AfterSelect);
            // 
            // m_tbSearch
            // 
            m_tbSearch.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            m_tbSearch.Location = new System.Drawing.Point(0, 435);
            m_tbSearch.Name = "m_tbSearch";
            m_tbSearch.Size = new System.Drawing.Size(320, 20);
            m_tbSearch.TabIndex = 2;
            // 
            // DefinitionTreeView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(m_tbSearch);
            Controls.Add(m_tv);
            Name = "DefinitionTreeView";
            Size = new System.Drawing.Size(320, 458);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
