using System.Drawing;
using System.Windows.Forms;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// 系统消息窗口
	/// </summary>
	public class MessageWindow : Form
	{
		private System.Windows.Forms.Label MessageLabel;
		private System.Windows.Forms.FlowLayoutPanel ButtonPanel;

		private MessageWindow()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.MessageLabel = new System.Windows.Forms.Label();
			this.ButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.SuspendLayout();
			// 
			// MessageLabel
			// 
			this.MessageLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MessageLabel.Name = "MessageLabel";
			this.MessageLabel.Padding = new System.Windows.Forms.Padding(12);
			// 
			// ButtonPanel
			// 
			this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.ButtonPanel.Name = "ButtonPanel";
			this.ButtonPanel.Size = new System.Drawing.Size(360, 36);
			// 
			// MessageWindow
			// 
			this.Controls.Add(this.MessageLabel);
			this.Controls.Add(this.ButtonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// 显示消息，返回用户的选择
		/// </summary>
		public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon)
		{
			MessageWindow Window = new MessageWindow();
			Window.Text = Caption;
			Window.MessageLabel.Text = Text;
			// Only '\n' breaks count, 16 pixels each: three lines give 90 + 48 = 138. A trailing
			// '\n' adds an empty line.
			Window.ClientSize = new Size(360, 90 + 16 * Text.Split('\n').Length);
			// Any icon other than Error or Question, Warning included, shows the information icon.
			Window.Icon = Icon == MessageBoxIcon.Error ? SystemIcons.Error : Icon == MessageBoxIcon.Question ? SystemIcons.Question : SystemIcons.Information;
			//按钮从右向左排列
			DialogResult[] Results = Buttons == MessageBoxButtons.YesNo ? new DialogResult[] { DialogResult.No, DialogResult.Yes } : new DialogResult[] { DialogResult.OK };
			// No is added first, so in the right-to-left panel it ends up rightmost. The last
			// button added, Yes or OK, becomes the AcceptButton for Enter.
			foreach (DialogResult Result in Results)
			{
				Button ResultButton = new Button();
				ResultButton.DialogResult = Result;
				ResultButton.Text = Result == DialogResult.Yes ? "是" : Result == DialogResult.No ? "否" : "确定";
				Window.ButtonPanel.Controls.Add(ResultButton);
				Window.AcceptButton = ResultButton;
			}
			// Closing with the title-bar button returns Cancel.
			return Window.ShowDialog();
		}
	}
}
