using System;
using System.Configuration;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PelbeRo.Licencing;
using Xunit;

namespace PelbeRo.Tests
{
    public class LicenceManagerTests
    {
        private readonly LicenceManager m_Manager = new LicenceManager();

        public LicenceManagerTests()
        {
            // The licence keys are user-scoped settings kept in user.config between runs: start from no key stored.
            // Mono's Reset resets only values already loaded, so load them first.
            ApplicationSettingsBase l_Settings = Settings();
            _ = l_Settings["LivestockLicenceKey"];
            l_Settings.Reset();
        }

        private static ApplicationSettingsBase Settings()
        {
            return (ApplicationSettingsBase)typeof(LicenceManager).Assembly.GetType("PelbeRo.Licencing.Properties.Settings").GetProperty("Default").GetValue(null);
        }

        [Fact]
        public void NoKeyStored_NoLicence()
        {
            Assert.Empty(m_Manager.GetLicenceList());
            Assert.Empty(m_Manager.GetLicences());
            Assert.False(m_Manager.HasValidLicence());
        }

        [Fact]
        public void SaveActivationKey_RefusesUnknownLicenceType()
        {
            // Month 06, type letters "AX" (only "AT" is Abattoir), year 30.
            string l_Key = Convert.ToBase64String(Encoding.ASCII.GetBytes("06AX5Smith30"));
            string l_Message = null;
            bool l_Saved;
            using (var l_Timer = new Timer { Interval = 100 })
            {
                l_Timer.Tick += (p_Sender, p_E) =>
                {
                    // With no window manager (xvfb) the message box never becomes Form.ActiveForm: take the last open form.
                    if (Application.OpenForms.Count == 0)
                        return;
                    Form l_Box = Application.OpenForms[Application.OpenForms.Count - 1];
                    l_Message = (string)l_Box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l_Box);
                    l_Box.Close();
                };
                l_Timer.Start();
                l_Saved = m_Manager.SaveActivationKey(l_Key);
            }

            Assert.False(l_Saved);
            Assert.Equal("This licence entered is not valid and cannot be processed.", l_Message);
            Settings().Reload();
            Assert.Empty(m_Manager.GetLicenceList());
        }

        [Fact]
        public void SaveActivationKey_ThrowsOnTextThatIsNotBase64()
        {
            Assert.Throws<FormatException>(() => m_Manager.SaveActivationKey("not a licence!"));
        }
    }
}
