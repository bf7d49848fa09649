// Stand-in for the script engine host (Microsoft.Vsa.Hosting), which cannot be had here. The
// engine compiles its code items as Visual Basic with the served Roslyn compiler, keeps the
// compiled image under the engine's moniker (and hands source and image to the code provider),
// and the runtime loads that image, creates the code item classes, hands them their event
// sources (WithEvents members) and so lets the handlers run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.VisualBasic;
using Microsoft.Vsa;

namespace Microsoft.Vsa.Hosting
{
    public class VsaHostException : Exception
    {
        public VsaHostException(string message)
            : base(message)
        {
        }

        public VsaHostException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>Where an engine's source and compiled image are kept.</summary>
    public interface ICodeProvider
    {
        void PutSourceCode(string moniker, string sourceCode);

        void PutBinaryCode(string moniker, byte[] binaryCode);

        string GetSourceCode(string moniker);

        byte[] GetBinaryCode(string moniker);

        void DeleteSourceCode(string moniker);

        void DeleteBinaryCode(string moniker);
    }

    public static class VsaEngines
    {
        private static readonly Hashtable _engines = Hashtable.Synchronized(new Hashtable());

        /// <summary>Creates an engine for the language under the moniker (Visual Basic only).</summary>
        public static IVsaDTEngine Create(string moniker, string language, object site)
        {
            if (language == null || language.IndexOf("VisualBasic", StringComparison.OrdinalIgnoreCase) < 0)
            {
                throw new VsaHostException("Language not supported: " + language);
            }
            VsaEngine engine = new VsaEngine(moniker);
            _engines[moniker] = engine;
            return engine;
        }

        internal static VsaEngine Find(string moniker)
        {
            VsaEngine engine = (VsaEngine)_engines[moniker];
            if (engine == null)
            {
                throw new VsaHostException("No engine under the moniker " + moniker);
            }
            return engine;
        }
    }

    internal class VsaItem : IVsaItem, IVsaCodeItem, IVsaDTCodeItem, IVsaReferenceItem
    {
        internal VsaItem(string name, VsaItemType type, VsaItemFlag flag)
        {
            Name = name;
            ItemType = type;
            if (type == VsaItemType.Code)
            {
                SourceText = flag == VsaItemFlag.Module
                    ? "Public Module " + name + "\r\nEnd Module\r\n"
                    : "Public Class " + name + "\r\nEnd Class\r\n";
            }
        }

        public string Name { get; }

        internal VsaItemType ItemType { get; }

        public string SourceText { get; set; }

        public bool CanRename { get; set; } = true;

        public string AssemblyName { get; set; }

        public void AddEventSource(string eventSourceName, string eventSourceType)
        {
            int end = SourceText.LastIndexOf("End ", StringComparison.Ordinal);
            SourceText = SourceText.Insert(end, "Public WithEvents " + eventSourceName + " As " + eventSourceType + "\r\n");
        }
    }

    internal class VsaEngine : IVsaEngine, IVsaDTEngine, IVsaItems
    {
        private readonly List<VsaItem> _items = new List<VsaItem>();
        private readonly Hashtable _options = new Hashtable();

        internal VsaEngine(string moniker)
        {
            Moniker = moniker;
        }

        internal string Moniker { get; }

        internal byte[] Image { get; private set; }

        internal string Source
        {
            get { return string.Join("\r\n", _items.Where(i => i.ItemType == VsaItemType.Code).Select(i => i.SourceText)); }
        }

        public string Name { get; set; }

        public IVsaItems Items
        {
            get { return this; }
        }

        public bool IsCompiled
        {
            get { return Image != null; }
        }

        public bool IsRunning { get; private set; }

        /// <summary>The compiler's messages of the last Compile.</summary>
        public string[] Errors { get; private set; } = new string[0];

        public void InitNew()
        {
            _items.Clear();
            Image = null;
        }

        public void InitCompleted()
        {
        }

        public void SetOption(string name, object value)
        {
            _options[name] = value;
        }

        public object GetOption(string name)
        {
            return _options[name];
        }

        public IVsaItem CreateItem(string name, VsaItemType itemType, VsaItemFlag itemFlag)
        {
            VsaItem item = new VsaItem(name, itemType, itemFlag);
            _items.Add(item);
            return item;
        }

        public bool Compile()
        {
            List<SyntaxTree> trees = _items.Where(i => i.ItemType == VsaItemType.Code)
                .Select(i => VisualBasicSyntaxTree.ParseText(i.SourceText)).ToList();
            VisualBasicCompilationOptions options = new VisualBasicCompilationOptions(OutputKind.DynamicallyLinkedLibrary,
                rootNamespace: Name ?? string.Empty, optionStrict: OptionStrict.Off, optionInfer: true);
            VisualBasicCompilation compilation = VisualBasicCompilation.Create(
                (Name ?? "VsaEngine") + "_" + Guid.NewGuid().ToString("N"), trees, References(), options);
            using (MemoryStream stream = new MemoryStream())
            {
                var result = compilation.Emit(stream);
                Errors = result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error).Select(d => d.ToString()).ToArray();
                Image = result.Success ? stream.ToArray() : null;
                return result.Success;
            }
        }

        private IEnumerable<MetadataReference> References()
        {
            Dictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>(StringComparer.OrdinalIgnoreCase);
            Action<Assembly> add = null;
            add = (a) =>
            {
                if (a == null || a.IsDynamic || string.IsNullOrEmpty(a.Location) || assemblies.ContainsKey(a.GetName().Name)) return;
                assemblies.Add(a.GetName().Name, a);
            };
            add(typeof(object).Assembly);
            add(typeof(Uri).Assembly);
            add(typeof(Enumerable).Assembly);
            add(typeof(Microsoft.VisualBasic.Constants).Assembly);
            foreach (VsaItem item in _items.Where(i => i.ItemType == VsaItemType.Reference))
            {
                Assembly a = null;
                if (item.AssemblyName != null && File.Exists(item.AssemblyName))
                {
                    a = Assembly.LoadFrom(item.AssemblyName);
                }
                else
                {
                    a = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == item.Name);
                }
                if (a == null) continue;
                add(a);
                foreach (AssemblyName dependency in a.GetReferencedAssemblies())
                {
                    try
                    {
                        add(Assembly.Load(dependency));
                    }
                    catch (IOException)
                    {
                    }
                    catch (BadImageFormatException)
                    {
                    }
                }
            }
            return assemblies.Values.Select(a => (MetadataReference)MetadataReference.CreateFromFile(a.Location)).ToList();
        }

        public void Run()
        {
            if (Image == null)
            {
                throw new VsaHostException("The engine is not compiled.");
            }
            IsRunning = true;
        }

        public void Reset()
        {
            IsRunning = false;
        }

        public void Close()
        {
            IsRunning = false;
            _items.Clear();
        }
    }

    /// <summary>Design-time host: saves an engine's source and compiled state.</summary>
    public class DesignTime
    {
        private ICodeProvider _codeProvider;

        public void SetCodeProviderLocal(ICodeProvider codeProvider)
        {
            _codeProvider = codeProvider;
        }

        /// <summary>There is no editor here: nothing is shown.</summary>
        public void ShowIDE(bool showIDE)
        {
        }

        public void SaveEngineSource(string moniker, ICodeProvider codeProvider)
        {
            VsaEngine engine = VsaEngines.Find(moniker);
            ICodeProvider provider = codeProvider ?? _codeProvider;
            if (provider != null)
            {
                provider.PutSourceCode(moniker + "/" + engine.Name + ".vb", engine.Source);
            }
        }

        public void SaveEngineCompiledState(string moniker, ICodeProvider codeProvider)
        {
            VsaEngine engine = VsaEngines.Find(moniker);
            if (engine.Image == null)
            {
                throw new VsaHostException("The engine is not compiled.");
            }
            CompiledStates.Put(moniker, engine.Image);
            ICodeProvider provider = codeProvider ?? _codeProvider;
            if (provider != null)
            {
                provider.PutBinaryCode(moniker + "/" + engine.Name + ".dll", engine.Image);
            }
        }
    }

    internal static class CompiledStates
    {
        private static readonly Hashtable _images = Hashtable.Synchronized(new Hashtable());

        internal static void Put(string moniker, byte[] image)
        {
            _images[moniker] = image;
        }

        internal static byte[] Get(string moniker)
        {
            return (byte[])_images[moniker];
        }
    }

    public interface IRuntime
    {
        string RootNamespace { get; set; }

        void SetCodeProviderLocal(ICodeProvider codeProvider);

        void Load(ICodeProvider codeProvider);

        void AddEventSourceObject(string itemName, string eventSourceName, object eventSourceObject);

        void Run();
    }

    /// <summary>Run-time host: loads a saved engine and runs its code item classes.</summary>
    public class Runtime : IRuntime
    {
        private readonly string _name;
        private readonly string _moniker;
        private ICodeProvider _codeProvider;
        private Assembly _assembly;
        private readonly List<object[]> _eventSources = new List<object[]>();
        private readonly Hashtable _instances = new Hashtable();

        public Runtime(string name, string moniker)
        {
            _name = name;
            _moniker = moniker;
        }

        public string RootNamespace { get; set; }

        public void SetCodeProviderLocal(ICodeProvider codeProvider)
        {
            _codeProvider = codeProvider;
        }

        /// <summary>Loads the compiled state saved under the moniker (this process first, then the code provider).</summary>
        public void Load(ICodeProvider codeProvider)
        {
            byte[] image = CompiledStates.Get(_moniker);
            ICodeProvider provider = codeProvider ?? _codeProvider;
            if (image == null && provider != null)
            {
                image = provider.GetBinaryCode(_moniker);
            }
            if (image == null || image.Length == 0)
            {
                throw new VsaHostException("No compiled state under the moniker " + _moniker);
            }
            _assembly = Assembly.Load(image);
        }

        public void AddEventSourceObject(string itemName, string eventSourceName, object eventSourceObject)
        {
            _eventSources.Add(new object[] { itemName, eventSourceName, eventSourceObject });
        }

        public void Run()
        {
            if (_assembly == null)
            {
                throw new VsaHostException("The runtime is not loaded.");
            }
            foreach (object[] source in _eventSources)
            {
                string itemName = (string)source[0];
                object instance = _instances[itemName];
                if (instance == null)
                {
                    Type type = _assembly.GetType(itemName)
                        ?? (RootNamespace == null ? null : _assembly.GetType(RootNamespace + "." + itemName));
                    if (type == null)
                    {
                        throw new VsaHostException("No code item " + itemName);
                    }
                    instance = Activator.CreateInstance(type);
                    _instances[itemName] = instance;
                }
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                PropertyInfo property = instance.GetType().GetProperty((string)source[1], flags);
                if (property == null)
                {
                    throw new VsaHostException("No event source " + source[1] + " in " + itemName);
                }
                property.SetValue(instance, source[2], null);
            }
        }
    }
}
