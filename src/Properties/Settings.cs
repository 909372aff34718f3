/*
 * Adds a public constructor and two settings event-handler methods to the generated Settings
 * partial class.
 */
namespace MosaicDesigner.Properties
{
    using Planar;

    internal sealed partial class Settings
    {
        public Settings()
        {
        }

        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e)
        {
        }

        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
