/*
 * Computes two per-user folder paths, one under the Internet cache folder and one under the
 * roaming application data folder, each with the product name as its final segment.
 */
using System;
using System.IO;


namespace UseTermWordAddin.Utils
{
    public class Config
    {
        public string CacheFilesFolder { get; protected set; }


        public string SettingsFilesFolder { get; protected set; }


        private const string ProductName = "Rallavik Terminauthor";


        public Config()
        {
            // SpecialFolderOption.Create creates only the base system folder when missing; the
            // product subfolder is combined into the path but not created here.
            CacheFilesFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache,
                                                                      Environment.SpecialFolderOption.Create),
                                            ProductName);

            SettingsFilesFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData,
                                                                         Environment.SpecialFolderOption.Create),
                                               ProductName);
        }
    }
}
