/*
 * Helpers the forms share. Rights checks and notices go through MessageWindow. Style lookups
 * reread Styles.xml from the program folder on each call. SetHelp wires F1, and on Mono the
 * toolbar's help button, to a message that lists each captioned button of the form's toolBarBase
 * toolbar.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace ZENLEREX.Win.Common
{
	/// <summary>
	/// 公共函数
	/// </summary>
	public class CommonFunction
	{
		/// <summary>
		/// 权限检查：登录用户没有此权限时提示并返回 false
		/// </summary>
		/// <param name="SecurityCode">权限代码</param>
		public static bool Security(string SecurityCode)
		{
			// The right must match exactly, and string equality here is case-sensitive.
			if (Array.IndexOf(StaticVariable.UserRights, SecurityCode) >= 0)
				return true;
			MessageWindow.Show("您没有此操作的权限(" + SecurityCode + ")！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}

		/// <summary>
		/// 在控件及其所有子控件中按名称查找控件
		/// </summary>
		public static Control FindControl(Control Parent, string Name)
		{
			// Searches every nested child, so the first control with that name anywhere in the
			// tree is returned; null when there is none.
			Control[] Found = Parent.Controls.Find(Name, true);
			return Found.Length > 0 ? Found[0] : null;
		}

		/// <summary>
		/// 读取控件组外观（程序目录下的 Styles.xml）
		/// </summary>
		/// <param name="StylesCode">控件组外观编码</param>
		public static List<XmlElement> GetControlsStyles(string StylesCode)
		{
			XmlDocument Styles = new XmlDocument();
			Styles.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Styles.xml"));
			List<XmlElement> Controls = new List<XmlElement>();
			// Matches keep document order, so forms lay out and validate controls in file order;
			// an unknown code gives an empty list.
			foreach (XmlElement Control in Styles.DocumentElement.SelectNodes("Control"))
				if (Control.GetAttribute("StylesCode") == StylesCode)
					Controls.Add(Control);
			return Controls;
		}

		/// <summary>
		/// 系统帮助：按 F1 列出窗口工具栏各按钮的功能。
		/// Mono 的 SendKeys 把帮助按钮(SysHelpButton)发出的 {F1} 送成 P 键，所以在 Mono 下帮助按钮直接显示帮助
		/// </summary>
		public static void SetHelp(Form HelpForm)
		{
			// A form's KeyDown only sees F1 pressed inside child controls when KeyPreview is on,
			// which both base forms set. Each call adds another handler.
			HelpForm.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.F1)
					ShowHelp(HelpForm);
			};
			ToolBar HelpToolBar = FindControl(HelpForm, "toolBarBase") as ToolBar;
			// The Mono.Runtime type exists only under Mono, so elsewhere no click handler is
			// attached and F1 alone opens help.
			if (HelpToolBar != null && Type.GetType("Mono.Runtime") != null)
				HelpToolBar.ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e)
				{
					// Tag is compared as an object, so only a button whose Tag is the string
					// SysHelpButton opens help.
					if ("SysHelpButton".Equals(e.Button.Tag))
						ShowHelp(HelpForm);
				};
		}

		private static void ShowHelp(Form HelpForm)
		{
			ToolBar HelpToolBar = FindControl(HelpForm, "toolBarBase") as ToolBar;
			if (HelpToolBar == null)
				return;
			// Each button with non-empty Text adds one line of text, a full-width colon and
			// tooltip, using the text again when the tooltip is empty.
			string HelpText = "";
			foreach (ToolBarButton Button in HelpToolBar.Buttons)
				if (Button.Text != "")
					HelpText += Button.Text + "：" + (Button.ToolTipText == "" ? Button.Text : Button.ToolTipText) + "\n";
			MessageWindow.Show(HelpText, "帮助", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
