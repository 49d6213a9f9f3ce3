namespace Tan.Persistence
{
    /// <summary>
    /// An object or model LoadNSaver keeps under an id.
    /// </summary>
    public interface IPersistenceIdentifiable
    {
        int GetPersistenceId();
        void SetPersistenceId(int id);
    }
}
