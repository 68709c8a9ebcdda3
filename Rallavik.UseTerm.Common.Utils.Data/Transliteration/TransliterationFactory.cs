/*
 * Scans the assembly that holds Transliteration for its subclasses, creates one instance of each
 * and caches them keyed by Direction. The cache fills lazily the first time Translitereations is
 * read, and every public lookup goes through that property.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Rallavik.UseTerm.Common.Utils.Data.Transliteration
{
    public static class TransliterationFactory
    {
        private static Dictionary<string, Transliteration> translitereations;
        private static Dictionary<string, Transliteration> Translitereations
        {
            get
            {
                if (translitereations == null)
                {
                    LoadTransliterations();
                }

                return translitereations;
            }
        }

        private static void LoadTransliterations()
        {
            // The field is assigned before the loop, so if a constructor throws, later reads see a
            // partly filled dictionary and no reload happens.
            translitereations = new Dictionary<string, Transliteration>();
            Assembly assembly = Assembly.GetAssembly(typeof(Transliteration));
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(Transliteration)))
                {
                    // Each subclass found must have a public parameterless constructor; otherwise
                    // ctor is null and the load fails.
                    ConstructorInfo ctor = type.GetConstructor(new Type[] { });
                    Transliteration transliteration = ctor.Invoke(new object[] { }) as Transliteration;

                    // Instances whose Direction is still null are skipped, and a repeated
                    // Direction makes Add throw.
                    if (transliteration != null && transliteration.Direction != null)
                    {
                        translitereations.Add(transliteration.Direction, transliteration);
                    }
                }
            }
        }

        public static string[] GetSupportedDirections()
        {
            // Returns a copy of the keys, so changing the array does not touch the cache.
            string[] directions = new string[Translitereations.Count];
            Translitereations.Keys.CopyTo(directions, 0);
            return directions;
        }

        public static bool DirectionSupported(string direction)
        {
            return Translitereations.ContainsKey(direction);
        }

        public static Transliteration GetTransliteration(string direction)
        {
            Transliteration trans;
            if (TryGetTransliteration(direction, out trans))
            {
                return trans;
            }

            // Unknown directions throw here; TryGetTransliteration tests for a direction without
            // raising an exception.
            throw new Exception(String.Format("Not define transliteration '{0}'", direction));
        }

        public static bool TryGetTransliteration(string direction, out Transliteration transliteration)
        {
            // A null direction makes ContainsKey throw ArgumentNullException instead of returning
            // false.
            if (Translitereations.ContainsKey(direction))
            {
                transliteration = Translitereations[direction];
                return true;
            }

            transliteration = null;
            return false;
        }
    }
}
