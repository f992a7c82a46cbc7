/*
 * Runs the real WupiCalculatorForm with the real Wupi stand-in, which refuses every licence. The
 * form's private parts (its keys, display, DoCommand) are reached by reflection, as its buttons
 * reach them. Behind() leaves a form as a passed On would: its list reset and its keys enabled.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

using Command = WupiCalculator.WupiCalculatorForm.Command;

namespace WupiCalculator.Tests
{
	public class CalculatorTests
	{
		/// <summary>
		/// Instance and static, public and private members alike, so both the form's private fields
		/// and its static Main can be reached.
		/// </summary>
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>
		/// Passing null as the form suits static methods such as Main; the name must match a single
		/// method, or GetMethod throws instead of choosing an overload.
		/// </summary>
		static object Call(object form, string name, params object[] args)
		{
			return typeof(WupiCalculatorForm).GetMethod(name, All).Invoke(form, args);
		}

		/// <summary>
		/// The cast to T throws if the field holds another type, so a renamed or retyped control
		/// fails the test loudly.
		/// </summary>
		static T Get<T>(WupiCalculatorForm form, string name)
		{
			return (T)typeof(WupiCalculatorForm).GetField(name, All).GetValue(form);
		}

		/// <summary>
		/// With the licence refused, On never unlocks anything, so this helper sets by hand the
		/// state a successful On would leave.
		/// </summary>
		static WupiCalculatorForm Behind()
		{
			WupiCalculatorForm form = new WupiCalculatorForm();
			form.Show();
			Call(form, "Reset");
			// Every eModule value is enabled, so no key group stays locked whatever the enum
			// holds.
			foreach (WupiCalculatorForm.eModule module in Enum.GetValues(typeof(WupiCalculatorForm.eModule)))
			{
				Call(form, "setModule", module, true);
			}
			// On and Off are swapped as On would swap them, which lets tests press Off afterwards.
			Get<Button>(form, "buttonOn").Enabled = false;
			Get<Button>(form, "buttonOff").Enabled = true;
			return form;
		}

		/// <summary>
		/// Calls DoCommand directly, skipping the buttons and their click handlers; the result is
		/// the display text after the last command.
		/// </summary>
		static string Press(WupiCalculatorForm form, params Command[] commands)
		{
			foreach (Command command in commands)
			{
				Call(form, "DoCommand", command);
			}
			return Get<TextBox>(form, "textBoxDisplay").Text;
		}

		/// <summary>
		/// PerformClick raises Click only on a visible, enabled button, which is why forms are
		/// shown and their keys enabled first.
		/// </summary>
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
			// Main blocks in its message loop; the first Idle after the window opens closes it, so
			// the loop ends and Main returns.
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
			// Unhooked so later tests that run message loops are not closed by this handler.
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
				// Wupi refuses every licence, so On must log the error and unlock nothing.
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
				// 10 − 2 × 3 − 1: the second minus first applies 2 × 3 = 6, then 10 − 6 = 4, and
				// Equal gives 4 − 1 = 3.
				Assert.Equal("3", Press(form, Command.One, Command.Zero, Command.Sub, Command.Two, Command.Multiply,
					Command.Three, Command.Sub, Command.One, Command.Equal));
				// 2 × 3 ^ 2 − 1: power ranks above multiply, so 3 ^ 2 = 9, then 2 × 9 = 18, and 18
				// − 1 = 17.
				Assert.Equal("17", Press(form, Command.Two, Command.Multiply, Command.Three, Command.CalcPower,
					Command.Two, Command.Sub, Command.One, Command.Equal));
				// 2 ^ 3 / 2: the power is applied before the division, giving 8 / 2 = 4.
				Assert.Equal("4", Press(form, Command.Two, Command.CalcPower, Command.Three, Command.Div, Command.Two, Command.Equal));
			}
		}

		[Fact]
		public void OffLocksEveryGroupAndClearsDisplayAndMessages()
		{
			using (WupiCalculatorForm form = Behind())
			{
				// A pending 7 + is left behind so Off must clear a half-built task, not just an
				// empty display.
				Click(form, "button7", "buttonAdd");
				Assert.Equal("0", Click(form, "buttonOff"));

				Assert.Equal("", Get<TextBox>(form, "textBoxMsg").Text);
				// One key from each group, plus Off itself.
				foreach (string button in new string[] { "button1", "buttonC", "buttonAdd", "buttonEqual", "buttonMR",
					"buttonSin", "buttonCalcPower", "buttonOpFactorial", "buttonOpBinomial", "buttonOff" })
				{
					Assert.False(Get<Button>(form, button).Enabled, button);
				}
				Assert.False(Get<RadioButton>(form, "radioButtonDEG").Enabled);
				Assert.True(Get<Button>(form, "buttonOn").Enabled);
			}
		}

		[Fact]
		public void NumberKeysEnterDigitsDecimalsSignAndClear()
		{
			using (WupiCalculatorForm form = Behind())
			{
				// The second dot is ignored, giving 12.05 rather than an error; Convert.ToString
				// uses the current culture's separator, as the display does.
				Assert.Equal(Convert.ToString(12.05), Click(form, "button1", "button2", "buttonDot", "button0", "buttonDot", "button5"));
				Assert.Equal(Convert.ToString(-12.05), Click(form, "buttonNeg"));
				Assert.Equal("0", Click(form, "buttonC"));
				Assert.Equal(Convert.ToString(0.5), Click(form, "buttonDot", "button5"));
				// After Equal, the dot starts a new number 0.5 instead of extending the result 7.
				Assert.Equal(Convert.ToString(0.5), Click(form, "button7", "buttonEqual", "buttonDot", "button5"));
				// Negating after the first digit keeps the sign while further digits are appended:
				// 1, ±, 2 gives −12.
				Assert.Equal("-12", Click(form, "buttonC", "button1", "buttonNeg", "button2"));
			}
		}

		[Fact]
		public void EqualRanksMultiplyBeforeAdd()
		{
			using (WupiCalculatorForm form = Behind())
			{
				// 5 + 3 × 8 = 5 + 24 = 29; left to right it would be 64.
				Assert.Equal("29", Press(form, Command.Five, Command.Add, Command.Three, Command.Multiply, Command.Eight, Command.Equal));
			}
		}

		[Fact]
		public void OperatorRules()
		{
			using (WupiCalculatorForm form = Behind())
			{
				// A second operator replaces the first, and a trailing operator is dropped.
				Assert.Equal("15", Press(form, Command.Five, Command.Add, Command.Multiply, Command.Three, Command.Equal));
				// The result 15 becomes the first operand of the next task.
				Assert.Equal("15", Press(form, Command.Add, Command.Equal));
				// A digit after a result starts a new number.
				Assert.Equal("4", Press(form, Command.Four));
				// 4 divided by zero is expected to show 0.
				Assert.Equal("0", Press(form, Command.Div, Command.Zero, Command.Equal));
			}
		}

		[Fact]
		public void ClearCurrentTaskZeroesThenRemovesTheNumberThenTheOperator()
		{
			using (WupiCalculatorForm form = Behind())
			{
				Press(form, Command.Five, Command.Add, Command.Three);
				// Three calls: the first zeroes 3, the second removes it, the third removes +, so
				// Equal then shows 2 rather than 5 + 2 = 7.
				form.DoClearCurrentTask();
				form.DoClearCurrentTask();
				form.DoClearCurrentTask();
				Assert.Equal("2", Press(form, Command.Two, Command.Equal));

				// A lone number is only zeroed, never removed.
				Press(form, Command.One, Command.Two);
				// Both calls only zero 12, so the sum below is 0 + 3.
				form.DoClearCurrentTask();
				form.DoClearCurrentTask();
				Assert.Equal("3", Press(form, Command.Add, Command.Three, Command.Equal));
			}
		}

		[Fact]
		public void MemoryStoresNegatesRecallsAndClears()
		{
			using (WupiCalculatorForm form = Behind())
			{
				Assert.Equal("7", Click(form, "button7", "buttonMSet", "buttonC", "buttonMR"));
				// MSub with 7 shown and 7 stored leaves −7 in memory, as the recall after clearing
				// shows.
				Assert.Equal("-7", Click(form, "buttonMSub", "buttonC", "buttonMR"));
				Assert.Equal("0", Click(form, "buttonMC", "buttonC", "buttonMR"));
			}
		}

		[Fact]
		public void PowerGroupComputesPowerSquareRootAndReciprocal()
		{
			using (WupiCalculatorForm form = Behind())
			{
				Assert.Equal("8", Press(form, Command.Two, Command.CalcPower, Command.Three, Command.Equal));
				// 8 squared is 64, whose root is 8, whose reciprocal is 0.125.
				Assert.Equal("64", Press(form, Command.CalcSqare));
				Assert.Equal("8", Press(form, Command.CalcRoot));
				Assert.Equal(Convert.ToString(0.125), Press(form, Command.CalcRecipro));
				// The reciprocal of a cleared 0 is expected to show 0.
				Assert.Equal("0", Press(form, Command.ClearEntry, Command.CalcRecipro));
				// A digit after the root result starts a new number, so 5 replaces 2.
				Assert.Equal("5", Press(form, Command.ClearEntry, Command.Four, Command.CalcRoot, Command.Five));
			}
		}

		[Fact]
		public void AngleGroupWorksInDegreesAndRadians()
		{
			using (WupiCalculatorForm form = Behind())
			{
				// Degree mode is the default: sin 30° = 0.5, cos 60° = 0.5 and tan 45° = 1, each
				// checked to 12 decimal places.
				Assert.Equal(0.5, double.Parse(Press(form, Command.Three, Command.Zero, Command.Sin)), 12);
				Assert.Equal(0.5, double.Parse(Press(form, Command.ClearEntry, Command.Six, Command.Zero, Command.Cos)), 12);
				Assert.Equal(1, double.Parse(Press(form, Command.ClearEntry, Command.Four, Command.Five, Command.Tan)), 12);
				Assert.Equal(Convert.ToString(Math.PI), Press(form, Command.Pi));

				// Only the radio button changes; the displayed π stays as the operand for cos,
				// giving −1.
				Get<RadioButton>(form, "radioButtonRAD").Checked = true;
				Assert.Equal("-1", Press(form, Command.Cos));
				Assert.Equal(0, double.Parse(Press(form, Command.Pi, Command.Sin)), 12);
				Assert.Equal(Math.Tan(1), double.Parse(Press(form, Command.ClearEntry, Command.One, Command.Tan)), 12);
				// Pi replaces the typed 2 rather than multiplying it, so the sum is 5 + π.
				Assert.Equal(Convert.ToString(5 + Math.PI), Press(form, Command.Five, Command.Add, Command.Two, Command.Pi, Command.Equal));
				// A digit after Pi starts a new number.
				Assert.Equal("1", Press(form, Command.Pi, Command.One));
			}
		}

		[Fact]
		public void FactorialAndBinomialGiveResultsOrErrors()
		{
			using (WupiCalculatorForm form = Behind())
			{
				Assert.Equal("120", Press(form, Command.Five, Command.OpFactorial));
				Assert.Equal("2", Press(form, Command.Two));
				// 5 choose 2 = 5! / (2! · 3!) = 120 / 12 = 10.
				Assert.Equal("10", Press(form, Command.ClearEntry, Command.Five, Command.OpBinomial, Command.Two, Command.Equal));
				// Choosing 5 from 2 yields the error value −1 on the display.
				Assert.Equal("-1", Press(form, Command.Two, Command.OpBinomial, Command.Five, Command.Equal));

				// The displayed −1 is no positive integer, so the factorial also yields −1 and
				// logs its message.
				Assert.Equal("-1", Press(form, Command.OpFactorial));
				Assert.EndsWith(": Error in factorial function: Operand needs to be a positive Integer!",
					Get<TextBox>(form, "textBoxMsg").Text);
			}
		}

		[Fact]
		public void FactorialAndBinominalRejectWhatIsNoPositiveIntegerWithMinusOne()
		{
			WupiCalculatorForm.Number error = new WupiCalculatorForm.Number(-1);
			// Zero, a negative and a fraction are each rejected, on either side of Binominal.
			foreach (double n in new double[] { 0, -3, 2.5 })
			{
				Assert.Equal(error, WupiCalculatorForm.Number.Factorial(new WupiCalculatorForm.Number(n)));
				Assert.Equal(error, WupiCalculatorForm.Number.Binominal(new WupiCalculatorForm.Number(n), new WupiCalculatorForm.Number(1)));
				Assert.Equal(error, WupiCalculatorForm.Number.Binominal(new WupiCalculatorForm.Number(5), new WupiCalculatorForm.Number(n)));
			}
			Assert.Equal(error, WupiCalculatorForm.Number.Binominal(new WupiCalculatorForm.Number(2), new WupiCalculatorForm.Number(3)));
			// Choosing all 3 of 3 is allowed and gives 1.
			Assert.Equal(new WupiCalculatorForm.Number(1), WupiCalculatorForm.Number.Binominal(new WupiCalculatorForm.Number(3), new WupiCalculatorForm.Number(3)));
		}

		[Fact]
		public void IsIntegerAcceptsOnlyWholeInt32Text()
		{
			Assert.True(WupiCalculatorForm.Task.IsInteger("5"));
			Assert.False(WupiCalculatorForm.Task.IsInteger(Convert.ToString(2.5)));
			// Three billion exceeds Int32.MaxValue of 2147483647, so it counts as no integer.
			Assert.False(WupiCalculatorForm.Task.IsInteger("3000000000"));
		}

		[Fact]
		public void RefusedChargeLogsTheKeysMessageAndLeavesTheDisplay()
		{
			string[,] keys = {
				{ "buttonAdd", "add" }, { "buttonSub", "subtraction" }, { "buttonMultipl", "multiplication" },
				{ "buttonDiv", "division" }, { "buttonCalcRecipro", "reciprocal" }, { "buttonCalcSqare", "sqare" },
				{ "buttonCalcRoot", "root" }, { "buttonCalcPower", "power" }, { "buttonSin", "sin" },
				{ "buttonTan", "tan" }, { "buttonCos", "cos" }, { "buttonOpFactorial", "factorial" },
				{ "buttonOpBinomial", "binominal" } };
			using (WupiCalculatorForm form = Behind())
			{
				Click(form, "button4");
				// Each of these keys first charges a unit; Wupi refuses, so the operation is
				// skipped, the display keeps 4 and the message names it.
				for (int i = 0; i < keys.GetLength(0); i++)
				{
					Assert.Equal("4", Click(form, keys[i, 0]));
					Assert.EndsWith(": UnitCounter decrease on " + keys[i, 1] + " operation failed!",
						Get<TextBox>(form, "textBoxMsg").Text);
				}
				// No operator was accepted, so 2 extends the 4 into 42.
				Assert.Equal("42", Click(form, "button2"));

				// With no units available, SetTicks shows zero ticks, clears the display and locks
				// the keys.
				Call(form, "SetTicks");
				Assert.Equal("Ticks = 0", Get<Label>(form, "labelTicks").Text);
				Assert.Equal("0", Get<TextBox>(form, "textBoxDisplay").Text);
				Assert.False(Get<Button>(form, "button1").Enabled);
			}
		}

		[Fact]
		public void WindowMenuAboutEntryOpensAboutFormModally()
		{
			using (WupiCalculatorForm form = new WupiCalculatorForm())
			{
				AboutForm about = null;
				bool modal = false;
				// The dialog's modal loop raises Idle; the handler notes Modal while the dialog is
				// open, then clicks OK once, which the null check guarantees.
				EventHandler close = (sender, e) =>
				{
					Form last = Application.OpenForms[Application.OpenForms.Count - 1];
					if (about == null && last is AboutForm)
					{
						about = (AboutForm)last;
						modal = about.Modal;
						about.AcceptButton.PerformClick();
					}
				};
				form.Show();
				Application.Idle += close;
				// 0x0112 is WM_SYSCOMMAND; its WParam 1608 is the command the test sends for the
				// About entry, and the call returns only after the dialog closes.
				Call(form, "WndProc", Message.Create(form.Handle, 0x0112, new IntPtr(1608), IntPtr.Zero));
				Application.Idle -= close;

				Assert.Equal("About CM Calculator", about.Text);
				Assert.True(modal);
				// A DialogResult close hides the modal dialog rather than leaving it shown.
				Assert.False(about.Visible);
			}
		}
	}
}
