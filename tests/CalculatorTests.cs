/*
 * Runs the real WupiCalculatorForm with the real Wupi stand-in, which refuses every licence. The
 * form's private parts (its keys, display, DoCommand) are reached by reflection, as its buttons
 * reach them. Behind() leaves a form as a passed On would: its list reset and its keys enabled.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using WupiCalculator;
using Command = WupiCalculator.WupiCalculatorForm.Command;

namespace WupiCalculator.Tests
{
	public class CalculatorTests
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		static object Call(object form, string name, params object[] args)
		{
			return typeof(WupiCalculatorForm).GetMethod(name, All).Invoke(form, args);
		}

		static T Get<T>(WupiCalculatorForm form, string name)
		{
			return (T)typeof(WupiCalculatorForm).GetField(name, All).GetValue(form);
		}

		static WupiCalculatorForm Behind()
		{
			WupiCalculatorForm form = new WupiCalculatorForm();
			form.Show();
			Call(form, "Reset");
			foreach (WupiCalculatorForm.eModule module in Enum.GetValues(typeof(WupiCalculatorForm.eModule)))
			{
				Call(form, "setModule", module, true);
			}
			Get<Button>(form, "buttonOn").Enabled = false;
			Get<Button>(form, "buttonOff").Enabled = true;
			return form;
		}

		static string Press(WupiCalculatorForm form, params Command[] commands)
		{
			foreach (Command command in commands)
			{
				Call(form, "DoCommand", command);
			}
			return Get<TextBox>(form, "textBoxDisplay").Text;
		}

		static string Click(WupiCalculatorForm form, params string[] buttons)
		{
			foreach (string button in buttons)
			{
				Get<Button>(form, button).PerformClick();
			}
			return Get<TextBox>(form, "textBoxDisplay").Text;
		}

		[Fact]
		public void MainOpensTheWindowWithItsIcon()
		{
			Form shown = null;
			EventHandler close = (sender, e) =>
			{
				if (Application.OpenForms.Count > 0)
				{
					shown = Application.OpenForms[0];
					shown.Close();
				}
			};
			Application.Idle += close;
			Call(null, "Main");
			Application.Idle -= close;

			Assert.IsType<WupiCalculatorForm>(shown);
			Assert.Equal("WupiCalculator C#", shown.Text);
			Assert.Equal(16, shown.Icon.Width);
		}

		[Fact]
		public void OnLogsTheRefusalAndKeepsTheKeysLocked()
		{
			using (WupiCalculatorForm form = new WupiCalculatorForm())
			{
				form.Show();
				Click(form, "buttonOn");

				Assert.EndsWith(": License not found. ", Get<TextBox>(form, "textBoxMsg").Text);
				Assert.False(Get<Button>(form, "button1").Enabled);
				Assert.False(Get<Button>(form, "buttonAdd").Enabled);
				Assert.False(Get<Button>(form, "buttonOff").Enabled);
				Assert.True(Get<Button>(form, "buttonOn").Enabled);
			}
		}

		[Fact]
		public void EqualAppliesEveryWaitingOperatorOfEqualOrHigherRank()
		{
			using (WupiCalculatorForm form = Behind())
			{
				Assert.Equal("3", Press(form, Command.One, Command.Zero, Command.Sub, Command.Two, Command.Multiply,
					Command.Three, Command.Sub, Command.One, Command.Equal));
				Assert.Equal("17", Press(form, Command.Two, Command.Multiply, Command.Three, Command.CalcPower,
					Command.Two, Command.Sub, Command.One, Command.Equal));
			}
		}
	}
}
