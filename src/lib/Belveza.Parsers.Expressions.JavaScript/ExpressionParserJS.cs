using System;
using System.Collections.Generic;
using System.Linq;
using Acornima.Ast;
using Jint;
using Jint.Native;
using Jint.Native.Function;
using Jint.Runtime;

namespace Belveza.Parsers.Expressions.JavaScript
{
    /// <summary>
    /// An expression parser to which an import rule's JavaScript user scripts add functions: every
    /// global function a script defines (function twice(x) { ... }) can be called from an
    /// expression like a standard one, Twice({Amount}) included, as the names ignore case. They are
    /// listed in the group "User scripts". A call may leave out trailing arguments (undefined in
    /// the script) but not pass more than the function declares. A script function does not
    /// replace a standard function of the same name. The scripts run in one Jint engine per
    /// parser.
    /// </summary>
    public class ExpressionParserJS : ExpressionParser
    {
        public const string GroupUserScripts = "User scripts";

        /// <summary>
        /// How long a script or one call may run before it is stopped.
        /// </summary>
        private static readonly TimeSpan s_timeout = TimeSpan.FromSeconds(10);

        private readonly Engine m_engine;
        private readonly HashSet<string> m_builtInGlobals;

        /// <summary>
        /// The parameter names of the functions the scripts declared so far, by function name.
        /// </summary>
        private readonly Dictionary<string, string[]> m_declaredParameters = new Dictionary<string, string[]>(StringComparer.Ordinal);

        /// <param name="allowClr">Lets the scripts use .NET types (importNamespace, System...);
        /// false keeps them to plain JavaScript.</param>
        public ExpressionParserJS(bool allowClr)
        {
            m_engine = new Engine(options =>
            {
                if (allowClr)
                    options.AllowClr();
                options.TimeoutInterval(s_timeout);
                options.LimitRecursion(1000);
            });
            m_builtInGlobals = new HashSet<string>(m_engine.Global.GetOwnProperties().Select(p => p.Key.ToString()), StringComparer.Ordinal);
        }

        /// <summary>
        /// Runs the script code and adds the global functions it defines. Throws
        /// ExpressionException when the code does not parse or fails while it runs.
        /// </summary>
        public void AddJavaScriptCode(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
                return;
            try
            {
                m_engine.Execute(code);
            }
            catch (Exception ex)
            {
                throw new ExpressionException("Error in user script: " + ex.Message, ex);
            }

            foreach (KeyValuePair<string, string[]> declared in ReadDeclaredParameters(code))
                m_declaredParameters[declared.Key] = declared.Value;
            foreach (KeyValuePair<JsValue, Jint.Runtime.Descriptors.PropertyDescriptor> property in m_engine.Global.GetOwnProperties().ToList())
            {
                string name = property.Key.ToString();
                if (m_builtInGlobals.Contains(name) || !(property.Value.Value is Function))
                    continue;
                ExpressionFunction existing = Functions[name];
                if (existing != null && existing.GroupName != GroupUserScripts)
                    continue;

                string[] parameters;
                if (!m_declaredParameters.TryGetValue(name, out parameters))
                {
                    int length = (int)TypeConverter.ToNumber(((Function)property.Value.Value).Get("length"));
                    parameters = Enumerable.Range(1, Math.Max(0, length)).Select(i => "arg" + i).ToArray();
                }
                Functions.Add(new ExpressionFunction(name, GroupUserScripts, "User script function " + name + ".",
                    parameters, 0, parameters.Length, args => Call(name, args.Select(a => a()).ToArray())));
            }
        }

        private object Call(string name, object[] arguments)
        {
            JsValue[] jsArguments = arguments.Select(ToJs).ToArray();
            JsValue result;
            try
            {
                result = m_engine.Invoke(name, jsArguments);
            }
            catch (Exception ex) when (ex is JavaScriptException || ex is TimeoutException || ex is JintException)
            {
                throw new ExpressionException(ex.Message, ex);
            }
            return FromJs(result);
        }

        private JsValue ToJs(object value)
        {
            if (value == null || value is DBNull)
                return JsValue.Null;
            // Jint takes no decimal; numbers are JavaScript doubles anyway.
            if (value is decimal)
                return new JsNumber((double)(decimal)value);
            return JsValue.FromObject(m_engine, value);
        }

        /// <summary>
        /// Script results: a number that is whole becomes an Int32 (Int64 when larger), so
        /// Left(text, twice(2)) and Concat show no ".0"; arrays become string arrays like Split's.
        /// </summary>
        private static object FromJs(JsValue value)
        {
            if (value == null || value.IsNull() || value.IsUndefined())
                return null;
            object result = value.ToObject();
            if (result is double)
            {
                double d = (double)result;
                if (d == Math.Floor(d) && !double.IsInfinity(d))
                {
                    if (d >= int.MinValue && d <= int.MaxValue)
                        return (int)d;
                    if (d >= long.MinValue && d <= long.MaxValue)
                        return (long)d;
                }
                return d;
            }
            object[] array = result as object[];
            if (array != null)
                return array.Select(ArrayItemText).ToArray();
            return result;
        }

        private static string ArrayItemText(object value)
        {
            if (value == null)
                return null;
            if (value is double)
                return ((double)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The parameter names of the top-level function declarations of the code, for the
        /// editor's "name(a, b)" text; a parameter that is a pattern gets "argN".
        /// </summary>
        private static Dictionary<string, string[]> ReadDeclaredParameters(string code)
        {
            Dictionary<string, string[]> result = new Dictionary<string, string[]>(StringComparer.Ordinal);
            Script script;
            try
            {
                script = new Acornima.Parser().ParseScript(code);
            }
            catch (Exception)
            {
                return result;
            }
            foreach (Statement statement in script.Body)
            {
                FunctionDeclaration declaration = statement as FunctionDeclaration;
                if (declaration == null || declaration.Id == null)
                    continue;
                result[declaration.Id.Name] = declaration.Params
                    .Select((p, i) => p is Identifier ? ((Identifier)p).Name : "arg" + (i + 1))
                    .ToArray();
            }
            return result;
        }
    }
}
