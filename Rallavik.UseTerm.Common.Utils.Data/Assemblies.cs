/*
 * Finds the application's working directory and walks every type of a list of assemblies, passing
 * each type to a callback. The appSettings overload splits a comma-separated setting into names
 * and hands them to the array overload, which loads each name through LoadAssembly and calls
 * GetTypes. Loader errors are joined into a single exception message, one line per loader
 * exception. The whole walk runs under a lock on the Assemblies type object, so walks started from
 * different threads never interleave.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Data
{
    public static class Assemblies
    {
        /// <summary>
        /// Separates the joined loader messages so each appears on its own line.
        /// </summary>
        private const string CR = "\r\n";

        private const string ExceptionFormat = "Error in Assembly.GetTypes() method for assembly {0}." + CR +
                                               "Detailed error: {1}";

        /// <returns>true для <see cref="AppDomain.RelativeSearchPath"/> или каталога текущей сборки,
        /// иначе возвращает false</returns>
        public static bool TryGetWorkingPath(out string path)
        {
            // On failure the out value is the empty string, not null.
            path = string.Empty;
            // Tried first; a null or missing directory makes Directory.Exists return false, so the
            // directory of this assembly's file is checked next.
            string pathMaybe = AppDomain.CurrentDomain.RelativeSearchPath;
            if (Directory.Exists(pathMaybe))
            {
                path = pathMaybe;
                return true;
            }
            pathMaybe = Path.GetDirectoryName(typeof(Assemblies).Assembly.Location);
            if (Directory.Exists(pathMaybe))
            {
                path = pathMaybe;
                return true;
            }
            return false;
        }
        /// <exception cref="SystemException">Не удается извлечь рабочий путь</exception>
        public static string GetWorkingPath()
        {
            string path;
            if (!TryGetWorkingPath(out path))
                throw new SystemException("Working path of current AppDomain cannot be retrieved");
            return path;
        }

		
        /// <summary>
        /// Производит проход по каждому типу во всех указанных load-on-demand сборках
        /// </summary>
        /// <param name="listOfAssemblyNames">Локальные имена основных сборок, из которых будет производится проход типов</param>
        /// <param name="action">Вызывыемое действие</param>
        public static void ForEachTypeInAssemblies(string [] listOfAssemblyNames, Exec<Type> action)
        {
            Preconditions.NotNull(listOfAssemblyNames, "listOfAssemblyNames");
            Preconditions.NotNull(action, "filter");
            // Callbacks run while this lock is held, so a second walk on another thread waits
            // until every type of this walk has been passed on.
            lock (typeof(Assemblies))
            {
                foreach (string localPath in listOfAssemblyNames)
                {
                    // Skips blanks, e.g. "A.dll," splits into "A.dll" and an empty name that is
                    // ignored.
                    if (string.IsNullOrEmpty(localPath))
                        continue;
                    Assembly assembly = LoadAssembly(localPath);
                    Type[]types;
                    try
                    {
                        // If any type fails to load, no type of this assembly reaches the
                        // callback, and names later in the list are not processed.
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        // Each loader message is followed by CR, so the text ends with a line
                        // break.
                        string msg = string.Empty;
                        foreach (Exception exception in ex.LoaderExceptions)
                            msg += exception.Message+CR;
			    throw new Exception(
				    string.Format(
					ExceptionFormat, 
					localPath, 
					msg),
				    ex
                	);
                    }
                    foreach (Type type in types)
                        action(type);
                }
            }
        }

        public static Assembly LoadAssembly(string assemblyLocalPath)
        {
            Preconditions.NotSilly(assemblyLocalPath, "assemblyLocalPath");
            // Приводим к нижнему регистру и убираем расширение
            assemblyLocalPath = assemblyLocalPath.ToLowerInvariant();
            // Example: "Common.Entities.DLL" becomes "common.entities.dll" and then
            // "common.entities"; Assembly.Load treats it as an assembly name resolved by probing,
            // not as a file path.
            assemblyLocalPath =  assemblyLocalPath.EndsWith(".dll")
                       ? assemblyLocalPath.Remove(assemblyLocalPath.Length - 4)
                       : assemblyLocalPath;
            try
            {
                return Assembly.Load(assemblyLocalPath);
            }
            catch (ReflectionTypeLoadException ex)
            {
                string msg = string.Empty;
                foreach (Exception exception in ex.LoaderExceptions)
                    msg += exception.Message+CR;
                throw new Exception(
                    string.Format(
                        "Error in Assembly.LoadFrom({0}) method." + CR +
                        "Detailed error: {1}",
                        assemblyLocalPath,
                        msg),
                    ex
                );
            }
        }

        /// <remarks>Конвертация в нижний регистр необходима для исключения возможности загрузки одного объекта под разными именами
        /// Ограничения: Данный метод не обнаруживает случаней загрузки одного класса из разных assembly (в тч на разных путях)
        /// например из главного и из локального конфигурирования</remarks>
        public static void ForEachTypeInAssemblies(string appSettingKey, Exec<Type> action)
        {
            // An absent or empty setting leaves this empty, so the walk loads nothing and never
            // calls the callback.
            string[] assemblyNames=new string[0];
            try
            {
                string settingValue = ConfigurationManager.AppSettings[appSettingKey];
                if (!string.IsNullOrEmpty(settingValue))
                {
                    // Parts are not trimmed, so a space after a comma stays in the name passed to
                    // Assembly.Load.
                    assemblyNames = settingValue.Split(',');
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading appSettings is wrapped with an example of a correct
                // entry for the given key.
                throw new ConfigurationErrorsException(
                    "Error in appSettings.config section. Example of correct configuration:" + CR +
                    "<add key=\"" + appSettingKey + "\""+
                    " value=\"Rallavik.UseTerm.Common.Entities.dll,Rallavik.UseTerm.Financial.Entities.Primitives.dll\"/>", ex);
            }
            ForEachTypeInAssemblies(assemblyNames, action);
        }
    }
}
