/*
 * Builds a panel of a tracker-type list plus client and server IP and port fields, bound both ways
 * to one EyetrackerConnectionSettings object. Each field's change event writes into the settings,
 * and every property set raises Changed, which makes showSettings copy all four values back into
 * the fields; the equality checks there end that round trip.
 */
using System;
using System.Windows.Forms;

namespace BrivaRix.Eyetracking.EyetrackerControls
{
	/// <summary>
	/// Lets the user choose the eye tracker type and its IP addresses and ports
	/// </summary>
	public class EyetrackerConnectionSettingsPanel : UserControl
	{
		private readonly EyetrackerConnectionSettings settings = new EyetrackerConnectionSettings();
		private readonly ComboBox cbEyetrackerType;
		private readonly TextBox tbClientIp, tbServerIp;
		private readonly NumericUpDown nudClientPort, nudServerPort;

		public EyetrackerConnectionSettingsPanel()
		{
			// DropDownList limits the choice to the listed items, so the getter's cast of
			// SelectedIndex yields an EyetrackerType number.
			cbEyetrackerType = new ComboBox { Name = "cbEyetrackerType", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(110, 3), Width = 270 };
			// In the order of the EyetrackerType numbers
			cbEyetrackerType.Items.AddRange(new object[] { "Mouse (imitation)", "SMI", "OpenEyeGaze", "The Eye Tribe", "Tobii EyeX" });
			cbEyetrackerType.SelectedIndex = 0;
			Controls.Add(new Label { Text = "Eye tracker:", Location = new System.Drawing.Point(3, 6), AutoSize = true });
			Controls.Add(cbEyetrackerType);

			// Rows sit 30 pixels apart; the port box comes back through the out parameter so both
			// fields can be wired below.
			tbClientIp = addAddressRow("Client", 36, out nudClientPort);
			tbServerIp = addAddressRow("Server", 66, out nudServerPort);
			tbClientIp.TextChanged += (sender, e) => settings.ClientIp = tbClientIp.Text;
			tbServerIp.TextChanged += (sender, e) => settings.ServerIp = tbServerIp.Text;
			nudClientPort.ValueChanged += (sender, e) => settings.ClientPort = (int)nudClientPort.Value;
			nudServerPort.ValueChanged += (sender, e) => settings.ServerPort = (int)nudServerPort.Value;
			// Values set in code rather than through the fields reach the fields through this
			// handler.
			settings.Changed += showSettings;
		}

		private TextBox addAddressRow(string end, int top, out NumericUpDown port)
		{
			var ip = new TextBox { Name = "tb" + end + "Ip", Location = new System.Drawing.Point(110, top), Width = 150 };
			// 65535 is the largest port number; the minimum stays at the control's default of 0.
			port = new NumericUpDown { Name = "nud" + end + "Port", Location = new System.Drawing.Point(310, top), Width = 70, Maximum = 65535 };
			Controls.Add(new Label { Text = end + " IP:", Location = new System.Drawing.Point(3, top + 3), AutoSize = true });
			Controls.Add(ip);
			Controls.Add(new Label { Text = "Port:", Location = new System.Drawing.Point(270, top + 3), AutoSize = true });
			Controls.Add(port);
			return ip;
		}

		private void showSettings()
		{
			// Null counts as empty, so a null setting against an empty box writes nothing; without
			// the check, writing the box would raise TextChanged and write into the settings
			// again.
			if (tbClientIp.Text != (settings.ClientIp ?? ""))
				tbClientIp.Text = settings.ClientIp;
			if (tbServerIp.Text != (settings.ServerIp ?? ""))
				tbServerIp.Text = settings.ServerIp;
			// NumericUpDown raises ValueChanged only when the value differs, so writing back the
			// same port ends the loop.
			nudClientPort.Value = settings.ClientPort;
			nudServerPort.Value = settings.ServerPort;
		}

		/// <summary>
		/// Unknown types show as Mouse
		/// </summary>
		public EyetrackerType EyetrackerType
		{
			get { return (EyetrackerType)cbEyetrackerType.SelectedIndex; }
			// A number outside the enum, e.g. (EyetrackerType)7, selects index 0.
			set { cbEyetrackerType.SelectedIndex = Enum.IsDefined(typeof(EyetrackerType), value) ? (int)value : 0; }
		}

		/// <summary>
		/// One live object whose values the panel's fields show and edit
		/// </summary>
		public EyetrackerConnectionSettings EyetrackerConnectionSettings { get { return settings; } }
	}
}
