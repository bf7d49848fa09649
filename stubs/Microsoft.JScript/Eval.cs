// Stand-in for Microsoft.JScript (not shipped by Mono): Eval.JScriptEvaluate runs the script in the
// engine's Jint interpreter and returns its completion value; a script that does not parse or run
// throws, as JScript's evaluator does.
using System;

namespace Microsoft.JScript
{
    public sealed class Eval
    {
        private Eval()
        {
        }

        /// <summary>Runs <paramref name="source"/> in the engine and returns the value of its last statement.</summary>
        public static object JScriptEvaluate(object source, Microsoft.JScript.Vsa.VsaEngine engine)
        {
            if (engine == null)
                throw new ArgumentNullException("engine");
            string script = Convert.ToString(source);
            return engine.Interpreter.Execute(script).GetCompletionValue().ToObject();
        }
    }
}

namespace Microsoft.JScript.Vsa
{
    /// <summary>A script engine: one Jint interpreter, whose variables live as long as the engine.</summary>
    public class VsaEngine
    {
        private readonly Jint.Engine interpreter = new Jint.Engine();

        internal Jint.Engine Interpreter
        {
            get { return interpreter; }
        }

        public static VsaEngine CreateEngine()
        {
            return new VsaEngine();
        }
    }
}
