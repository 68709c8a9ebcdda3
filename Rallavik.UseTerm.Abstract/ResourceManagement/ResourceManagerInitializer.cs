/*
 * Checks that the resource manager can open its ".ru" resources stream, closing it at once, and
 * shows a message box if the manifest resource is missing.
 */
using System.Resources;
using System.Windows.Forms;

namespace Rallavik.UseTerm.Abstract.ResourceManagement
{
    public class ResourceManagerInitializer
    {
        public static void InitializeResourceSystem(ResourceManager rm)
        {
            try
            {
                using (rm.GetStream(rm.BaseName + ".ru" + ".resources")) { }
            }
            catch (MissingManifestResourceException)
            {
                MessageBox.Show("MissingManifestResourceException");
            }
        }
    }
}
