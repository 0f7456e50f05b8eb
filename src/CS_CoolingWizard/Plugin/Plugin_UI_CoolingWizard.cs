/*
 * Contract for a cooling-wizard plugin: it trades data with its host and supplies or embeds WPF
 * UserControl pages.
 */
using System.Windows.Controls;

namespace CS_CommonAPI
{
    public interface IPlugin_UI_CoolingWizard
    {
        object Transfer_ToModule(CoolingWizardHandler FeedBackHandler);
        object Transfer_ModuleData(string HandlerName, object HandlerData);
        UserControl RetCoolingPage();
        void IntegratedContent(string ComponentName, int iIndex, UserControl CanvasContent);
    }
}
