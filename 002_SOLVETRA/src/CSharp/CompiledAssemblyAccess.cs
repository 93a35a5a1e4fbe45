using System;
using System.Collections.Generic;
using System.Reflection;

namespace SOLVETRA.CSharp
{
	/// <summary>
	/// Provides access to a compiled assembly
	/// </summary>
    public class CompiledAssemblyAccess
    {
        private Assembly assembly;
        private object instance;
        private Type type;
        string className = string.Empty;
        /// <summary>
        /// Keyed by method name alone, so overloads cannot be told apart.
        /// </summary>
        private Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="assembly">An assembly instance</param>
		/// <param name="className">The class name to search for</param>
        public CompiledAssemblyAccess(Assembly assembly, string className)
        {
            // With a null assembly, class name or instance, no methods are registered, so every
            // call logs a missing method and returns the empty or zero fallback.
            if (assembly != null)
            {
                this.assembly = assembly;
                if (className != null)
                {
                    this.className = className;
                    // CreateInstance needs the namespace-qualified, case-sensitive class name and
                    // a public parameterless constructor. It returns null when the class is not
                    // found, leaving the method table empty.
                    instance = this.assembly.CreateInstance(className);
                    if (instance != null)
                    {
                        type = instance.GetType();
                        MethodInfo[] methodInfo = type.GetMethods();
                        for (int i = 0; i < methodInfo.Length; i++)
                        {
                            // The first method of a name is kept, so of overloaded public methods
                            // only one can be called. GetMethods also lists inherited public
                            // methods such as ToString.
                            if (!methods.ContainsKey(methodInfo[i].Name)) methods.Add(methodInfo[i].Name, methodInfo[i]);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Executes without a return value
		/// </summary>
		/// <param name="methodName">The method name to execute</param>
		/// <param name="data">The data to pass to the method</param>
		public void Execute(string methodName, params object[] data)
		{
            try
            {

                // Lookup is by exact, case-sensitive name, so argument types and count are checked
                // only by Invoke. A mismatch throws and is logged by the catch below.
                if (methods.ContainsKey(methodName))
                {
                    MethodInfo method = methods[methodName];
                    method.Invoke(instance, data);
                }
                else
                {
                    SOLVETRA.Debug.Log.Write("CompiledAssemblyAccess " + className + ", Execute: missing method " + methodName, SOLVETRA.Debug.LogLevel.Warn);
                }
            }
            catch (Exception ex)
            {
                SOLVETRA.Debug.Log.Write(ex);
            }
		}


		/// <summary>
		/// Executes with a string return value
		/// </summary>
		/// <param name="methodName">The method name to execute</param>
		/// <param name="data">The injected data</param>
		/// <returns>A string with the return value neatly converted from non-string return types</returns>
        public string GetString(string methodName, params object[] data)
        {
            try
            {

                if (methods.ContainsKey(methodName))
                {
                    MethodInfo method = methods[methodName];
                    object variable = method.Invoke(instance, data);
                    // A null result, including from a void method, throws here and ends in the
                    // string.Empty fallback.
                    return variable.ToString();
                }
                else
                {
                    SOLVETRA.Debug.Log.Write("CompiledAssemblyAccess " + className + ", GetString: missing method " + methodName, SOLVETRA.Debug.LogLevel.Warn);
                }
            }
            catch (Exception ex)
            {
                SOLVETRA.Debug.Log.Write(ex);
            }
            return string.Empty;
        }


		/// <summary>
		/// Executes with an integer return value
		/// </summary>
		/// <param name="methodName">The method name to execute</param>
		/// <param name="data">The injected data</param>
		/// <returns>An interger with the result, converted from string return types</returns>
        public int GetInt(string methodName, params object[] data)
        {
            try
            {
                if (methods.ContainsKey(methodName))
                {
                    MethodInfo method = methods[methodName];
                    object variable = method.Invoke(instance, data);
                    // Types must match exactly, so long, double or decimal results fall to the
                    // unknown branch and return 0.
                    if (variable.GetType() == typeof(int))
                    {
                        return (int)variable;
                    }
                    else if (variable.GetType() == typeof(float))
                    {
                        // The cast truncates toward zero: 2.9f gives 2 and -2.9f gives -2.
                        return (int)(float)variable;
                    }
                    else if (variable.GetType() == typeof(string))
                    {
                        return SOLVETRA.String.ToInt32((string)variable);
                    }
                    else
                    {
                        SOLVETRA.Debug.Log.Write("CompiledAssemblyAccess, GetInt: unknown resultType " + variable.GetType().ToString(), SOLVETRA.Debug.LogLevel.Warn);
                    }
                }
                else
                {
                    SOLVETRA.Debug.Log.Write("CompiledAssemblyAccess, GetInt: missing method " + methodName, SOLVETRA.Debug.LogLevel.Warn);
                }
            }
            catch (Exception ex)
            {
                SOLVETRA.Debug.Log.Write(ex);
            }
            return 0;
        }


		/// <summary>
		/// Execute with a float value return type
		/// </summary>
		/// <param name="methodName">The method name to execute</param>
		/// <param name="data">The injected data</param>
		/// <returns>A float value converted from other return types</returns>
        public float GetFloat(string methodName, params object[] data)
        {
            try
            {
                if (methods.ContainsKey(methodName))
                {
                    MethodInfo method = methods[methodName];
                    object variable = method.Invoke(instance, data);
                    if (variable.GetType() == typeof(int))
                    {
                        // Converting int to float loses precision above 2^24: 16777217 becomes
                        // 16777216.
                        return (int)variable;
                    }
                    else if (variable.GetType() == typeof(float))
                    {
                        float result = (float)variable;
                        // Only NaN is mapped to 0; positive and negative infinity are returned
                        // unchanged.
                        if (float.IsNaN(result))
                        {
                            return 0.0f;
                        }
                        else
                        {
                            return result;
                        }
                    }
                    else if (variable.GetType() == typeof(string))
                    {
                        return SOLVETRA.String.ToSingle((string)variable);
                    }
                    else
                    {
                        SOLVETRA.Debug.Log.Write("CompiledAssemblyAccess " + className + ", GetFloat: unknown resultType " + variable.GetType().ToString(), SOLVETRA.Debug.LogLevel.Warn);
                    }
                }
                else
                {
                    SOLVETRA.Debug.Log.Write("CompiledAssemblyAccess " + className + ", GetFloat: missing method " + methodName, SOLVETRA.Debug.LogLevel.Warn);
                }
            }
            catch (Exception ex)
            {
                SOLVETRA.Debug.Log.Write(ex);
            }
            return 0.0f;
        }
    }
}
