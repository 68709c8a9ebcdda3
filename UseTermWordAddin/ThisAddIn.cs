/*
 * On startup it loads the resource strings, builds the service container for Word, takes the
 * controller from it and connects the keyboard and the ribbon to that controller; on shutdown it
 * disposes the controller.
 */
using Rallavik.UseTerm.Abstract.ResourceManagement;

namespace UseTermWordAddin
{
    public partial class ThisAddIn
    {
        private Controller controller;

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            ResourceManagerInitializer.InitializeResourceSystem(Properties.Resources.ResourceManager);
            var serviceLocator = Configurator.Configure(Application);
            controller = serviceLocator.GetInstance<Controller>();
            controller.SubscribeToKeyboardEvents();
            new UI.RibbonController(Globals.Ribbons.Ribbon1, controller);
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            controller.Dispose();
        }
    }
}
