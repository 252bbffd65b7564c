using System.Drawing;
using System.Windows.Forms;

namespace QuickFileLocker
{
    /// <summary>
    /// Base of every form of the program.
    /// </summary>
    public class CustomForm : Form
    {
    }

    /// <summary>
    /// A text box with a caption above it.
    /// </summary>
    public class CustomTextBoxLabel : UserControl
    {
        private readonly Label lblCaption = new Label();
        private readonly TextBox txtValue = new TextBox();

        public CustomTextBoxLabel()
        {
            lblCaption.Dock = DockStyle.Top;
            txtValue.Dock = DockStyle.Top;
            Controls.Add(txtValue);
            Controls.Add(lblCaption);
            Size = new Size(250, 45);
        }

        public string Caption
        {
            get { return lblCaption.Text; }
            set { lblCaption.Text = value; }
        }

        public override string Text
        {
            get { return txtValue.Text; }
            set { txtValue.Text = value; }
        }

        public bool UseSystemPasswordChar
        {
            get { return txtValue.UseSystemPasswordChar; }
            set { txtValue.UseSystemPasswordChar = value; }
        }
    }
}
