/*
 * Adds definition-specific operations to the shared dispatcher contract: registering, fetching and
 * replacing definitions per level, and reading a single entry at one level.
 */
namespace Definition.Entities
{
    public interface IDefinitionDispatcher : IDispatcherBase
    {
        DefinitionAdmin GetDefinition(string sDefinitionName, Level level);
        void vSetDefinition(string sDefinitionName);
        void vSetDefinition(string sDefinitionName, string sPath, Level level);
        void vSetDefinition(DefinitionAdmin definition, Level level);
        void vSetDefinition(ClassificationDefinition classDef, Level level);

        EntriesTypeEntry GetDefinitionItem(string sDefinitionName, string sItemId, Level level);
    }
}
