/*
 * Registration dialog that opens with the current call filled in. Register passes the trimmed,
 * upper-cased call and the password to RegistrationCheck and keeps the dialog open. Continue and
 * Exit end a ShowDialog call with OK and Abort, leaving it to the caller to act on the result.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The registration dialog. Continue closes it with OK, Exit with Abort.
    /// </summary>
    public class frmSplash : Form
    {
        public TextBox txtCall;
        public TextBox txtPassword;
        public Label lblStatus;
        public Button btnContinue;

        public frmSplash()
        {
            Text = "Register";
            ClientSize = new Size(420, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Label info = new Label { Text = "This program is unregistered and limited to 30 contacts.\r\n\r\nTo register, enter your call sign and password, then click Register.", Bounds = new Rectangle(10, 10, 400, 60) };
            txtCall = new TextBox { Text = Variables.userCall, Bounds = new Rectangle(110, 75, 150, 22) };
            // The password is masked and is passed to the check without trimming.
            txtPassword = new TextBox { UseSystemPasswordChar = true, Bounds = new Rectangle(110, 105, 150, 22) };
            lblStatus = new Label { Bounds = new Rectangle(10, 135, 400, 40) };
            Button btnRegister = new Button { Text = "Register", Bounds = new Rectangle(10, 190, 120, 28) };
            btnContinue = new Button { Text = "Continue", DialogResult = DialogResult.OK, Bounds = new Rectangle(150, 190, 120, 28) };
            Button btnExit = new Button { Text = "Exit", DialogResult = DialogResult.Abort, Bounds = new Rectangle(290, 190, 120, 28) };
            btnRegister.Click += (s, e) => Register();
            Controls.AddRange(new Control[] { info, new Label { Text = "Call sign:", Bounds = new Rectangle(10, 78, 95, 20) }, txtCall, new Label { Text = "Password:", Bounds = new Rectangle(10, 108, 95, 20) }, txtPassword, lblStatus, btnRegister, btnContinue, btnExit });
            // Continue is the accept button, so pressing Enter continues rather than registering.
            AcceptButton = btnContinue;
        }

        public void Register()
        {
            // The maker's check decides; the program stays unregistered while it refuses.
            if (!RegistrationCheck.CheckPassword(txtCall.Text.Trim().ToUpper(), txtPassword.Text))
            {
                // The message echoes the call in the trimmed, upper-cased form that was checked,
                // not as it was typed.
                lblStatus.Text = "The password is not valid for " + txtCall.Text.Trim().ToUpper() + ". The program stays unregistered, limited to 30 contacts.";
            }
        }
    }
}
