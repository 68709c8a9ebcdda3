/*
 * Collects version details for assemblies: one assembly's version from a file path, the first
 * loaded assembly whose full name contains a fixed text, and a list that joins that entry with
 * matching DLLs in a folder. Each entry holds the internal name, the file version, the assembly
 * version, and the file's creation and last-write times. Errors while reading a single DLL give an
 * empty version or leave the file out, but errors from GetVersionInfo and from listing the
 * directory propagate.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public static class VersionHelper
	{
		/// <summary>
		/// Plain holder for one version row; the constructor only copies its arguments.
		/// </summary>
		public class InfoStructure
		{
			private string assemblyName;
			private string fileVersion;
			private string productionVersion;
			private DateTime dateCreation;
			private DateTime dateModified;
			public string AssemblyName
			{
				get => assemblyName;
                set => assemblyName = value;
            }
			public string FileVersion
			{
				get => fileVersion;
                set => fileVersion = value;
            }
			public string ProductionVersion
			{
				get => productionVersion;
                set => productionVersion = value;
            }
			public DateTime DateCreation
			{
				get => dateCreation;
                set => dateCreation = value;
            }
			public DateTime DateModified
			{
				get => dateModified;
                set => dateModified = value;
            }
			public InfoStructure(string assemblyName, string fileVersion, string productionVersion, DateTime dateCreation, DateTime dateModified)
			{
			    AssemblyName = assemblyName;
			    FileVersion = fileVersion;
			    ProductionVersion = productionVersion;
			    DateCreation = dateCreation;
			    DateModified = dateModified;
			}
		}
		public static string GetAssemblyVersion(string fileName)
		{
			string result;
			try
			{
			    // LoadFrom loads the file into the current domain to read its version, and any
			    // failure gives an empty string.
			    result = Assembly.LoadFrom(fileName).GetName().Version.ToString();
			}
			catch
			{
			    result = string.Empty;
			}
		    return result;
		}
        public static InfoStructure GetVersionInfo()
        {
            InfoStructure result = null;
			// FirstOrDefault takes whichever match the domain lists first, so the result can
			// depend on load order.
			Assembly assembly = 
				AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(candidate => candidate.FullName.Contains("Rallavik"));
			if (assembly != null)
			{
				FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
			    // The InternalName from the file's version resource becomes AssemblyName, which
			    // GetVersionsInfo compares against each DLL.
			    result = new InfoStructure(versionInfo.InternalName, versionInfo.FileVersion, assembly.GetName().Version.ToString(), 
					File.GetCreationTime(versionInfo.FileName), File.GetLastWriteTime(versionInfo.FileName));
			}
		    return result;
		}
        public static List<InfoStructure> GetVersionsInfo(string dllPath)
        {
            // A null or empty path means the current directory.
            dllPath = (string.IsNullOrEmpty(dllPath) ? Directory.GetCurrentDirectory() : dllPath);
            var list = new List<InfoStructure>();
            // The loaded assembly's entry comes first. If none is found, the list stays empty and
            // the loop adds nothing, because it requires list.Count > 0.
            var extra = GetVersionInfo();
            if (extra != null)
            {
                list.Add(extra);
            }
            string[] files = Directory.GetFiles(dllPath, "*.dll");
            for (int i = 0; i < files.Length; i++)
            {
                string filePath = files[i];
                string fileName = Path.GetFileName(filePath);
                // The name filter lowercases the file name first, so the match ignores case.
                if (!string.IsNullOrEmpty(fileName) && File.Exists(filePath) && fileName.ToLower().Contains("rallavik"))
                {
                    FileVersionInfo fileVersionInfo;
                    try
                    {
                        fileVersionInfo = FileVersionInfo.GetVersionInfo(filePath);
                    }
                    catch
                    {
                        fileVersionInfo = null;
                    }
                    // Files with no internal name are skipped, and so are files whose internal
                    // name matches the first entry, so the loaded assembly is not listed twice.
                    if (fileVersionInfo != null && !string.IsNullOrEmpty(fileVersionInfo.InternalName) && 
                        list.Count > 0 && list[0].AssemblyName != fileVersionInfo.InternalName)
                    {
                        try
                        {
                            // GetAssemblyVersion loads each matching DLL; if building the entry
                            // fails, the error is swallowed and the file is left out.
                            list.Add(new InfoStructure(fileVersionInfo.InternalName, fileVersionInfo.FileVersion, GetAssemblyVersion(filePath), 
                                File.GetCreationTime(fileVersionInfo.FileName), File.GetLastWriteTime(fileVersionInfo.FileName)));
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return list;
        }
        public static List<InfoStructure> GetVersionsInfo()
        {
			// When BaseDirectory ends with a separator, GetDirectoryName drops only that separator
			// and returns the base directory itself.
			string directory = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
		    return GetVersionsInfo(directory);
		}
	}
}
