/*
 * Declares a view model whose only member is an empty constructor.
 */
namespace GUI_Common_Journal.Helper.DataLoader.Cloud
{
    using GUI_Common_Journal.Common;
    public class CloudLoaderVM : ABaseVM
    {
        public CloudLoaderVM()
        {
        }
    }
}
