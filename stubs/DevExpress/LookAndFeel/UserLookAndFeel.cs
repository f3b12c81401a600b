// Stand-in for the DevExpress WinForms suite (DevExpress.LookAndFeel): the look-and-feel settings,
// which only style.
namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName { get; set; } = "DevExpress Style";
    }
}
