/*
 * Checks that DXLocalActive.Initialize makes Chinese the active text for the editor, accessibility
 * and rich-edit localizers. It also checks the two strings a user skin reports.
 */
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraRichEdit.Localization;
using Xunit;

namespace MarsOne.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void InitializeInstallsTheChineseLocalizers()
        {
            GarroRel.DXLocalActive.Initialize();

            Assert.Equal("确定(&O)", Localizer.Active.GetLocalizedString(StringId.OK));
            Assert.Equal("打开", AccLocalizer.Active.GetLocalizedString(AccStringId.AccOpenStringId));
            Assert.Equal("主页", RichEditExtensionsLocalizer.Active.GetLocalizedString(RichEditExtensionsStringId.Caption_PageHome));
            // An id cast from 9999 gets "---" from each of the three localizers.
            Assert.Equal("---", Localizer.Active.GetLocalizedString((StringId)9999));
            Assert.Equal("---", AccLocalizer.Active.GetLocalizedString((AccStringId)9999));
            Assert.Equal("---", RichEditExtensionsLocalizer.Active.GetLocalizedString((RichEditExtensionsStringId)9999));
        }

        [Fact]
        public void SkinInfoNamesTheSkinThenItsResourcePrefix()
        {
            // SkinInfo1 gives the skin name first, then the same name in lower case with a
            // trailing dot.
            Assert.Equal(new[] { "MySkin_Office2013", "myskin_office2013." }, new DevExpress.UserSkins.Office2013().SkinInfo1);
        }
    }
}
