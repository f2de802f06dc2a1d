using System;
using System.IO;
using System.Reflection;
using System.Resources;

namespace A
{
  internal class GEO
  {
    private static readonly Assembly embeddedAssembly;

    /// <summary>
    /// Handlers are registered before the Load call. Loading the derived name fails normal probing
    /// and reaches OnAssemblyResolve, which supplies the bytes from the embedded resource.
    /// </summary>
    static GEO()
    {
      AppDomain currentDomain = AppDomain.CurrentDomain;
      currentDomain.ResourceResolve += new ResolveEventHandler(GEO.OnResourceResolve);
      currentDomain.AssemblyResolve += new ResolveEventHandler(GEO.OnAssemblyResolve);
      Assembly executingAssembly = Assembly.GetExecutingAssembly();
      string correctAssemblyName = GEO.GetEmbeddedAssemblyName(executingAssembly);
      GEO.embeddedAssembly = Assembly.Load(correctAssemblyName);
    }

    /// <summary>
    /// Empty on purpose: calling it only forces the static constructor to run once.
    /// </summary>
    internal static void K()
    {
    }

    private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
    {
      Assembly executingAssembly = Assembly.GetExecutingAssembly();
      string correctAssemblyName = GEO.GetEmbeddedAssemblyName(executingAssembly);
      Assembly assembly;
      // Only requests for the embedded name are served; all other requests return null so normal
      // resolution continues.
      if (args.Name.StartsWith(correctAssemblyName))
      {
        Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(correctAssemblyName);
        byte[] numArray = WEO.W(97L, manifestResourceStream);
        assembly = Assembly.Load(numArray);
      }
      else
        assembly = null;
      return assembly;
    }

    private static string GetEmbeddedAssemblyName(Assembly source)
    {
      string fullName = source.FullName;
      int length = fullName.IndexOf(',');
      if (length >= 0)
        fullName = fullName.Substring(0, length);
      // The name is the simple name of this assembly with '&' appended. It doubles as the manifest
      // resource name.
      return fullName + '&';
    }

    private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
    {
      // Resource requests are answered by the embedded assembly only when it declares a resource
      // with exactly that name.
      if (GEO.embeddedAssembly != null)
      {
        foreach (string manifestResourceName in GEO.embeddedAssembly.GetManifestResourceNames())
        {
          if (manifestResourceName == args.Name)
          {
            return GEO.embeddedAssembly;
          }
        }
        return null;
      }
      else
        return null;
    }
  }
}
