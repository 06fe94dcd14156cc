/*
 * Serializable settings objects for the inspection pages; only the list page's model carries a
 * value, a page size that starts at 10.
 */
namespace tsbInspect.Web.ViewModels.FrmtsbInspect_tsbInspect
{
    [System.Serializable]
    public class DefaultPageSettingViewModel
    {
        public DefaultPageSettingViewModel()
        {
            this.PageSize = 10;
        }

        public int PageSize { get; set; }

    }

    [System.Serializable]
    public class ModifyPageSettingViewModel
    {
        public ModifyPageSettingViewModel()
        {
        }
    }

    [System.Serializable]
    public class ViewPageSettingViewModel
    {
        public ViewPageSettingViewModel()
        {
        }
    }

}
