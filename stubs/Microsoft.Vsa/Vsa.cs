// Stand-in for the script engine interfaces (Microsoft.Vsa), which cannot be had here: the
// members the condition host calls. The engine behind them is in Hosting.cs.
namespace Microsoft.Vsa
{
    public enum VsaItemType
    {
        Reference,
        AppGlobal,
        Code
    }

    public enum VsaItemFlag
    {
        None,
        Module,
        Class
    }

    public interface IVsaItem
    {
        string Name { get; }
    }

    public interface IVsaCodeItem : IVsaItem
    {
        string SourceText { get; set; }

        /// <summary>Declares an object whose events the code may handle (VB: WithEvents).</summary>
        void AddEventSource(string eventSourceName, string eventSourceType);
    }

    public interface IVsaDTCodeItem
    {
        bool CanRename { get; set; }
    }

    public interface IVsaReferenceItem : IVsaItem
    {
        string AssemblyName { get; set; }
    }

    public interface IVsaItems
    {
        IVsaItem CreateItem(string name, VsaItemType itemType, VsaItemFlag itemFlag);
    }

    public interface IVsaEngine
    {
        string Name { get; set; }

        IVsaItems Items { get; }

        bool IsCompiled { get; }

        bool IsRunning { get; }

        void InitNew();

        void SetOption(string name, object value);

        object GetOption(string name);

        bool Compile();

        void Run();

        void Reset();

        void Close();
    }

    public interface IVsaDTEngine
    {
        void InitCompleted();
    }
}
