/*
 * Shows a fixed-size, non-resizable dialog with the program's name and the version read from
 * Application.ProductVersion.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.YouTube
{
	/// <summary>
	/// The About box: the program's name and version
	/// </summary>
	public class AboutForm : Form
	{
		public AboutForm()
		{
			this.Text = "About";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size(360, 170);

			var lbName = new Label()
			{
				Text = "MovEye\nBrivaRix - Gaze YouTube Player\n\nVersion: " + Application.ProductVersion,
				Bounds = new Rectangle(12, 12, 336, 100)
			};
			var btnOk = new Button()
			{
				Text = "OK",
				DialogResult = DialogResult.OK,
				Bounds = new Rectangle(258, 125, 90, 33)
			};
			this.Controls.Add(lbName);
			this.Controls.Add(btnOk);
			// Enter closes the box, because the OK button's DialogResult is OK.
			this.AcceptButton = btnOk;
		}
	}
}
