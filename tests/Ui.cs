/*
 * Drives WinForms windows for the tests. The constructor gives each test a fresh store and both
 * rights, then starts a 50 ms timer. A click that opens a modal window blocks the test's call, but
 * the timer keeps ticking inside that modal loop. On each tick it compares the topmost visible
 * form with the head of the step queue and, when the type matches, runs the step through
 * BeginInvoke. Any exception from a step or the UI thread is kept and rethrown by Dispose after
 * cleanup, and Dispose also fails the test if a queued step never ran.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;
using ZENLEREX.Win.Common;
using ZENLEREX.WebService;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZENLEREX.Client.PM.Tests
{
	/// <summary>
	/// 像用户一样操作窗口：点工具栏按钮、按键；模态窗口由定时器按顺序应答。
	/// 应用服务器替身使用临时数据文件，权限由测试自己设置
	/// </summary>
	public class Ui : IDisposable
	{
		/// <summary>
		/// The order in which Fill writes its values.
		/// </summary>
		public static readonly string[] Fields = { "StandTblCode", "StandTblName", "HxItemCode", "VxItemCode", "ItemName" };
		public readonly List<string> Messages = new List<string>();
		private readonly Queue<KeyValuePair<Type, Action<Form>>> Steps = new Queue<KeyValuePair<Type, Action<Form>>>();
		private readonly Timer Clock = new Timer();
		private readonly string DataFile = Path.GetTempFileName();
		private Exception Failure;
		/// <summary>
		/// Counts ticks in which a modal top form has no matching step. 100 ticks × 50 ms is about
		/// 5 seconds.
		/// </summary>
		private int Waited;

		public Ui()
		{
			// GetTempFileName creates the file, and deleting it here lets the service start with
			// no file on disk.
			File.Delete(DataFile);
			StaticVariable.sZENLEREXWebService = new ZENLEREXWebService(DataFile);
			StaticVariable.UserRights = new string[] { "PM_StandTbl_Edit", "PM_StandTbl_Query" };
			Application.ThreadException += Failed;
			Clock.Interval = 50;
			Clock.Tick += delegate { Tick(); };
			Clock.Start();
		}

		private void Failed(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			// Only the first failure is kept, because later ones usually follow from it.
			Failure = Failure ?? e.Exception;
		}

		/// <summary>
		/// 下一个模态窗口是 T 时执行 Action
		/// </summary>
		public void Expect<T>(Action<T> Action) where T : Form
		{
			Steps.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), delegate(Form Window) { Action((T)Window); }));
		}

		/// <summary>
		/// 下一个消息窗口：记下消息并按 Answer 回答
		/// </summary>
		public void Reply(DialogResult Answer)
		{
			Expect<MessageWindow>(delegate(MessageWindow Window)
			{
				// Setting DialogResult on a modal form closes it and returns that answer to the
				// code that showed it.
				Messages.Add(CommonFunction.FindControl(Window, "MessageLabel").Text);
				Window.DialogResult = Answer;
			});
		}

		private void Tick()
		{
			//最上面的可见窗口：Mono 的打印预览会留下隐藏的打印进度窗口
			Form Top = null;
			foreach (Form Open in Application.OpenForms)
				if (Open.Visible)
					Top = Open;
			if (Top == null)
				return;
			// Only the head of the queue is compared, so steps are never skipped and a form that
			// does not match is left alone.
			if (Steps.Count > 0 && Steps.Peek().Key.IsInstanceOfType(Top))
			{
				Waited = 0;
				Action<Form> Step = Steps.Dequeue().Value;
				// BeginInvoke runs the step from the form's message loop after Tick returns. A
				// step that throws closes its form, so the test does not hang in the modal loop.
				Top.BeginInvoke((MethodInvoker)delegate
				{
					try { Step(Top); }
					catch (Exception ex) { Failure = Failure ?? ex; Top.Close(); }
				});
			}
			else if (Top.Modal && ++Waited > 100)
			{
				//没有应答的模态窗口：记下并关闭，测试不会挂起
				Waited = 0;
				Messages.Add("未应答的窗口:" + Top.GetType().Name);
				Top.Close();
			}
		}

		public PM_StandTblList OpenList()
		{
			PM_StandTblList List = new PM_StandTblList();
			List.Show();
			// DoEvents lets the list's load handling run so its grid is filled before returning.
			Application.DoEvents();
			return List;
		}

		public static C1FlexGrid Grid(Form Window)
		{
			return (C1FlexGrid)CommonFunction.FindControl(Window, "gridQuery1");
		}

		public static Control Find(Form Window, string Name)
		{
			return CommonFunction.FindControl(Window, Name);
		}

		/// <summary>
		/// 依次填写标准表的五个字段
		/// </summary>
		public static void Fill(Form Window, params string[] Values)
		{
			// Fewer than five values fill only the leading fields.
			for (int i = 0; i < Values.Length; i++)
				Find(Window, Fields[i]).Text = Values[i];
		}

		/// <summary>
		/// 点工具栏按钮；窗口上的普通按钮按名称点击
		/// </summary>
		public static void Click(Form Window, string Tag)
		{
			ToolBar Bar = (ToolBar)Find(Window, "toolBarBase");
			if (Bar == null)
			{
				((Button)Find(Window, Tag)).PerformClick();
				return;
			}
			// Every toolbar button with a matching Tag is clicked through the protected
			// OnButtonClick.
			foreach (ToolBarButton Button in Bar.Buttons)
				if (Tag.Equals(Button.Tag))
					Call(Bar, "OnButtonClick", new ToolBarButtonClickEventArgs(Button));
		}

		/// <summary>
		/// 按键：交给窗口自己的按键处理
		/// </summary>
		public static void Press(Control Target, Keys Key)
		{
			Call(Target, "OnKeyDown", new KeyEventArgs(Key));
		}

		public static void Call(Control Target, string Method, EventArgs e)
		{
			try
			{
				Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Target, new object[] { e });
			}
			catch (TargetInvocationException ex)
			{
				// Unwraps the reflection wrapper, so the test sees the original exception with its
				// stack.
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
		}

		/// <summary>
		/// 另一个请求：直接调用应用服务器的对象
		/// </summary>
		public static DataSet Run(string ObjectCode, params DataTable[] Tables)
		{
			DataSet InDataSet = new AccessDataSet().CreatInDataSet(ObjectCode);
			foreach (DataTable Table in Tables)
				InDataSet.Tables.Add(Table);
			DataSet OutDataSet = null;
			// A failed Execute fails the test at this point.
			Assert.True(StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet));
			return OutDataSet;
		}

		public static DataTable Table(string Name, string Columns, params object[] Values)
		{
			DataTable Result = new DataTable(Name);
			foreach (string Column in Columns.Split(','))
				Result.Columns.Add(Column);
			Result.Rows.Add(Values);
			return Result;
		}

		public static void Insert(params string[] Values)
		{
			DataSet InDataSet = new AccessDataSet().CreatInDataSet("PM_StandTbl_Insert");
			InDataSet.Tables[0].Rows.Add(Values);
			DataSet OutDataSet = null;
			Assert.True(StaticVariable.sZENLEREXWebService.Execute(InDataSet, ref OutDataSet));
		}

		public static DataTable Stored()
		{
			return Run("PM_StandTbl_QueryAll").Tables["ReturnTable"];
		}

		public void Dispose()
		{
			Clock.Stop();
			Application.ThreadException -= Failed;
			// Runs backwards because closing a form removes it from OpenForms.
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
				Application.OpenForms[i].Close();
			File.Delete(DataFile);
			// Rethrown only after timer, handler, forms and file have all been cleaned up.
			if (Failure != null)
				ExceptionDispatchInfo.Capture(Failure).Throw();
			Assert.True(Steps.Count == 0, "没有出现的窗口:" + (Steps.Count > 0 ? Steps.Peek().Key.Name : ""));
		}
	}
}
