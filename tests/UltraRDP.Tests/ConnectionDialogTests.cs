/*
 * Drives the connection dialog through ShowDialog with scripted answers and checks the RDPHost it
 * hands back. OK on a stored host must return every setting unchanged. A password entered by
 * typing, or pasted over a stored one, must come back encrypted. OK with no server must leave the
 * dialog open. Passwords are checked by decrypting with the same Key constant the test encrypts
 * with, so the tests do not depend on the cipher's output.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace UltraRDP.Tests
{
    public class ConnectionDialogTests : TestBase
    {
        private const string Key = "ENCRYPTION_KEY_PLACEHOLDER";

        [Fact]
        public void OkGivesTheStoredHostBack()
        {
            RDPHost stored = new RDPHost();
            stored.Name = "Office";
            stored.Server = "office.example";
            stored.UserName = "alice";
            stored.Domain = "CORP";
            // The host holds an already encrypted password. The assertions expect the same
            // ciphertext back, so accepting without edits must neither re-encrypt nor decrypt it.
            stored.Password = EncryptDecrypt.Encrypt("secret", Key);
            stored.ConnectToServerConsole = true;
            stored.RedirectClipboard = false;
            stored.RedirectDrives = true;
            stored.RedirectPrinters = true;
            stored.RedirectSmartCards = true;
            stored.SmartSizing = false;
            stored.ColorDepth = ColorDepthEnum.Bit24;
            stored.RedirectSound = RedirectSound.Remote;
            stored.RedirectKeyboard = RedirectKeyboard.FullScreen;
            // The slider position and DesktopSize are set separately, and both are expected back
            // exactly as given.
            stored.DesktopSizeSliderPosition = 5;
            stored.DesktopSize = new Size(1600, 900);
            stored.DisableCursorShadow = true;
            stored.DisableCursorBlinking = true;
            stored.DisableFullWindowDrag = true;
            stored.DisableMenuAnimations = true;
            stored.DisableTheming = true;
            stored.DisableWallPaper = true;
            stored.EnableDesktopComposition = true;
            stored.EnableFontSmoothing = true;

            frmConnection dialog = new frmConnection(stored);
            // The scripted answer changes nothing, and ShowDialog is still expected to return OK.
            AnswerDialog(dialog, delegate { });
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());

            RDPHost host = dialog.RDPHost;
            Assert.Equal(new object[] { "Office", "office.example", "alice", "CORP", stored.Password },
                new object[] { host.Name, host.Server, host.UserName, host.Domain, host.Password });
            Assert.Equal(new object[] { true, false, true, true, true, false },
                new object[] { host.ConnectToServerConsole, host.RedirectClipboard, host.RedirectDrives, host.RedirectPrinters, host.RedirectSmartCards, host.SmartSizing });
            Assert.Equal(ColorDepthEnum.Bit24, host.ColorDepth);
            Assert.Equal(RedirectSound.Remote, host.RedirectSound);
            Assert.Equal(RedirectKeyboard.FullScreen, host.RedirectKeyboard);
            Assert.Equal(5, host.DesktopSizeSliderPosition);
            Assert.Equal(new Size(1600, 900), host.DesktopSize);
            // PerformanceFlags is never set directly here. Comparing it with the stored host's own
            // value checks that the Disable and Enable options map to the same flags after the
            // round trip.
            Assert.Equal(stored.PerformanceFlags, host.PerformanceFlags);
        }

        [Fact]
        public void TypedPasswordComesBackEncrypted()
        {
            frmConnection dialog = new frmConnection();
            AnswerDialog(dialog, delegate
            {
                Find<TextBox>(dialog, "tbServer").Text = "office.example";
                TextBox password = Find<TextBox>(dialog, "tbPassword");
                // The character in the simulated key press never reaches the box. Text already
                // holds the password, and only the event matters.
                password.Text = "s3cret";
                // Typing raises KeyPress; assigning Text does not.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(password, new object[] { new KeyPressEventArgs('t') });
            });
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());

            // The first assertion rules out plain text. The second proves that the stored value
            // decrypts to what was entered.
            Assert.NotEqual("s3cret", dialog.RDPHost.Password);
            Assert.Equal("s3cret", EncryptDecrypt.Decrypt(dialog.RDPHost.Password, Key));
        }

        [Fact]
        public void PastedPasswordComesBackEncrypted()
        {
            RDPHost stored = new RDPHost();
            stored.Server = "office.example";
            stored.Password = EncryptDecrypt.Encrypt("secret", Key);
            frmConnection dialog = new frmConnection(stored);
            AnswerDialog(dialog, delegate
            {
                // Paste from the text box's menu raises no KeyPress.
                TextBox password = Find<TextBox>(dialog, "tbPassword");
                password.SelectAll();
                // The paste replaces the whole stored password. The result must decrypt to the
                // pasted text, not the old one, even though no KeyPress was raised.
                password.Paste("n3w");
            });
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());

            Assert.Equal("n3w", EncryptDecrypt.Decrypt(dialog.RDPHost.Password, Key));
        }

        [Fact]
        public void OkWithEmptyServerKeepsTheDialogOpen()
        {
            frmConnection dialog = new frmConnection();
            bool stayedOpen = false;
            AnswerDialog(dialog, delegate
            {
                ((Button)dialog.AcceptButton).PerformClick();
                Application.DoEvents();
                stayedOpen = dialog.Visible;
                dialog.DialogResult = DialogResult.Cancel;
            });
            // A Cancel result shows that the dialog closed only through the scripted cancel, not
            // through the OK click.
            Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
            Assert.True(stayedOpen);
        }
    }
}
