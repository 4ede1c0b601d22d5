using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuariLix.Settings;

namespace BrivaRix.Eyetracking.GazeTextEntry
{
    /// <summary>
    /// Edits the per-keyboard settings groups of a GazeTextEntrySettings, one property grid per
    /// group. Edits go into the groups at once, so TextEntrySettings holds them however the
    /// dialog is closed.
    /// </summary>
    public class AdditionalKeyboardSettingsForm : Form
    {
        public GazeTextEntrySettings TextEntrySettings { get; private set; }

        private TabControl tabs = new TabControl { Dock = DockStyle.Fill };

        public AdditionalKeyboardSettingsForm(GazeTextEntrySettings settings, string profileName)
        {
            TextEntrySettings = settings;
            Text = "Additional keyboard settings - " + profileName;
            ClientSize = new Size(520, 600);
            StartPosition = FormStartPosition.CenterParent;

            addGroup("Qwerty", settings.QwertyKeyboardAdditionalSettings);
            addGroup("Double Qwerty", settings.DoubleQwertyKeyboardAdditionalSettings);
            addGroup("QuickWriting", settings.QuickWritingKeyboardAdditionaldSettings);
            addGroup("EyeWrite", settings.EyeWriteKeyboardAdditionalSettings);
            addGroup("Molecular", settings.MolecularKeyboardAdditionalSettings);
            addGroup("Blob", settings.BlobKeyboardAdditionalSettings);
            addGroup("TwoStep", settings.TwoStepKeyboardAdditionalSettings);
            addGroup("Short messages", settings.ShortMessagesKeyboardAdditionalSettings);
            addGroup("Circle", settings.CircleKeyboardAdditionalSettings);
            addGroup("Levenshtein", settings.LevenshteinSearchingSettings);

            var btnOK = new System.Windows.Forms.Button { Text = "OK", Dock = DockStyle.Bottom, Height = 30, DialogResult = DialogResult.OK };
            // Docking goes from the last added control, so the button takes the bottom first.
            Controls.Add(tabs);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
        }

        private void addGroup(string name, object group)
        {
            var page = new TabPage(name);
            page.Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = new GroupMembers(group) });
            tabs.TabPages.Add(page);
        }

        /// <summary>
        /// Shows a group with the members that SettingsManager stores: public fields that are not
        /// [NonSerialized] and public writable properties. A property grid alone shows no fields.
        /// </summary>
        private class GroupMembers : CustomTypeDescriptor
        {
            private readonly PropertyDescriptorCollection members;

            public GroupMembers(object group)
            {
                members = new PropertyDescriptorCollection(SettingsHelper.GetStoredMembers(group.GetType()).Select(m => new GroupMember(group, m)).ToArray());
            }

            public override PropertyDescriptorCollection GetProperties() { return members; }
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return members; }
        }

        /// <summary>
        /// One field or property of a group; it reads and writes the group whatever component the
        /// grid passes.
        /// </summary>
        private class GroupMember : PropertyDescriptor
        {
            private readonly object group;
            private readonly FieldInfo fieldInfo;
            private readonly PropertyInfo propertyInfo;

            public GroupMember(object group, MemberInfo member) : base(member.Name, null)
            {
                this.group = group;
                fieldInfo = member as FieldInfo;
                propertyInfo = member as PropertyInfo;
            }

            public override Type ComponentType { get { return group.GetType(); } }
            public override Type PropertyType { get { return fieldInfo != null ? fieldInfo.FieldType : propertyInfo.PropertyType; } }
            public override bool IsReadOnly { get { return false; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }

            public override object GetValue(object component)
            {
                return fieldInfo != null ? fieldInfo.GetValue(group) : propertyInfo.GetValue(group, null);
            }

            public override void SetValue(object component, object value)
            {
                if (fieldInfo != null) fieldInfo.SetValue(group, value);
                else propertyInfo.SetValue(group, value, null);
                OnValueChanged(component, EventArgs.Empty);
            }
        }
    }
}
