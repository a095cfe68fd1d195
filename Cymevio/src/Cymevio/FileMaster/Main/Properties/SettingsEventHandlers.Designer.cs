namespace Cymevio.FileMaster.Main.Properties {
    
    
    internal sealed class SettingsEventHandlers {
        
        public SettingsEventHandlers() {
        }
        
        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e) {
        }
    }
}
