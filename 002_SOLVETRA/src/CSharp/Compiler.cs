using System;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;

namespace SOLVETRA.CSharp
{
  /// <summary>
  /// Compiles C# source code into assemblies at runtime.
  /// </summary>
  public class Compiler
  {
    /// <summary>
    /// Builds an assembly from the specified C# code.
    /// </summary>
    /// <param name="code">
    ///			The code to build into an assembly.
    ///		</param>
    /// <param name="referencedAssemblies">
    ///     Any additional references needed for the code to function.
    ///	  </param>
    ///	  <returns>
    ///	  An assembly compiled from the source code.
    ///	  </returns>
    public static Assembly BuildAssembly(string code, string[] referencedAssemblies, ref string errorOutput, string path)
    {
      // Returns null on compile errors or on any exception. errorOutput is set only for compile
      // errors; otherwise it keeps the caller's value.
      try
      {
        // add the references assemblies
        Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
        CompilerParameters cp = new CompilerParameters();
        cp.GenerateExecutable = false;
        // A null path keeps the assembly in memory; any other path writes it to that file.
        if (path == null)
        {
          cp.GenerateInMemory = true;
        }else
        {
          cp.GenerateInMemory = false;
          cp.OutputAssembly = path;
        }
        
        if (referencedAssemblies != null)
        {
          for (int i = 0; i < referencedAssemblies.Length; i++)
            cp.ReferencedAssemblies.Add(referencedAssemblies[i]);
        }

        CompilerResults results = provider.CompileAssemblyFromSource(cp, new string[] { code });
        
        
        // Warnings alone do not fail the build and are not reported.
        if (results.Errors.HasErrors)
        {
          StringBuilder err = new StringBuilder("Compiler Errors :\r\n");

          foreach (CompilerError error in results.Errors)
          {
            // Each error becomes one line, such as "Line 12,5\t: ; expected". The header ends in
            // \r\n and the error lines end in \n.
            err.AppendFormat("Line {0},{1}\t: {2}\n",
                error.Line, error.Column, error.ErrorText);
          }
          errorOutput = err.ToString();
          SOLVETRA.Debug.Log.Write(err.ToString());
          return null;
        }
        else
        {
          return results.CompiledAssembly;
        }
      }catch (Exception ex)
      {
        SOLVETRA.Debug.Log.Write(ex);
      }
          return null;
    }

    /// <summary>
    /// Builds an assembly from the specified C# code.
    /// </summary>
    /// <param name="code">
    ///			The code to build into an assembly.
    ///		</param>
    /// <param name="referencedAssemblies">
    ///     Any additional references needed for the code to function.
    ///	  </param>
    ///	  <returns>
    ///	  An assembly compiled from the source code.
    ///	  </returns>
    public static Assembly BuildAssembly(string code, string[] referencedAssemblies, ref string errorOutput)
    {
      // A null path compiles in memory and writes no file.
      return BuildAssembly(code, referencedAssemblies, ref errorOutput, null);
    }

  }
}
