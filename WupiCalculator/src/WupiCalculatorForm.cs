/*
 * Runs a licensed, metered pocket calculator in a Windows Forms dialog. Button clicks become
 * Command values, and DoCommand dispatches them to Do methods that edit a shared list of Task
 * entries (numbers alternating with operators) plus a separate memory task. Pressing = makes
 * DoCalc fold that list with two stacks into one sealed result, and DoCommand then shows the last
 * number. The Number struct wraps a double, holds all the arithmetic and returns -1 as the error
 * value for factorial and binomial. Operator and function buttons first charge the Wupi unit
 * counter and refuse the action if that fails; SetTicks then shows the remaining ticks and calls
 * disable when none are left, while buttonOn_Click must run first to check licenses, reset the
 * list and enable button groups through setModule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using WupiEngine;

namespace WupiCalculator
{
	/// <summary>
	/// One form holds the whole calculator state (TaskList, MemoryTask and which button groups are
	/// enabled), and only its click handlers change it.
	/// </summary>
	public class WupiCalculatorForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Read-only display: DoCommand writes the current number into it after every command, and
		/// disable sets it back to "0".
		/// </summary>
		private System.Windows.Forms.TextBox textBoxDisplay;
		private System.Windows.Forms.Button buttonOn;
		private System.Windows.Forms.Button buttonOff;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Button button9;
		private System.Windows.Forms.Button buttonMultipl;
		private System.Windows.Forms.Button buttonSub;
		private System.Windows.Forms.Button button0;
		private System.Windows.Forms.Button buttonDot;
		private System.Windows.Forms.Button buttonEqual;
		private System.Windows.Forms.Button buttonAdd;
		/// <summary>
		/// Multi-line log of timestamped status and error lines, written only through setMessage.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxMsg;
		private System.Windows.Forms.Button buttonMC;
		private System.Windows.Forms.Button buttonMSet;
		private System.Windows.Forms.Button buttonMR;
		private System.Windows.Forms.Button buttonDiv;
		private System.Windows.Forms.Button buttonNeg;
		private System.Windows.Forms.Button buttonC;
		private System.Windows.Forms.Button buttonMSub;
		private System.Windows.Forms.Button buttonCalcRecipro;
		private System.Windows.Forms.Button buttonCalcSqare;
		private System.Windows.Forms.Button buttonCalcPower;
		private System.Windows.Forms.Button buttonCalcRoot;
		private System.Windows.Forms.Button buttonPi;
		private System.Windows.Forms.Button buttonTan;
		private System.Windows.Forms.Button buttonCos;
		private System.Windows.Forms.Button buttonSin;
		private System.Windows.Forms.RadioButton radioButtonRAD;
		/// <summary>
		/// DEG starts checked. DoSin, DoCos and DoTan read radioButtonDEG.Checked on each call, so
		/// switching mode affects only later functions, not values already shown.
		/// </summary>
		private System.Windows.Forms.RadioButton radioButtonDEG;
		private System.Windows.Forms.Button buttonOpBinomial;
		private System.Windows.Forms.Button buttonOpFactorial;
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// Shows the tick count from the Wupi query; it is refreshed by SetTicks and by switch-on.
		/// </summary>
		private System.Windows.Forms.Label labelTicks;

		// A task is a simple structure holding either a number (value) or 
		// one specific operator.
		public class Task
		{
			/// <summary>
			/// The numeric order matters twice. DoCalc uses it as operator precedence through
			/// IsLessThanOrEqualTo, which ranks Divide as Multiply, and ToString uses the operator
			/// values 0 to 5 as indexes into Symbols. Nil marks an empty list and TaskNumber a
			/// number entry; both lie outside the Add..Divide range that IsOperator accepts.
			/// </summary>
			public enum TaskType 
			{ 
				Nil = -1,
				Add = 0,
				Subtract,
				Multiply,
				Power,
				Binominal,
				Divide,
				TaskNumber
			};

			private TaskType  TypeValue;
			/// <summary>
			/// Meaningful only when Type is TaskNumber. Number is a struct, so assigning it from
			/// another task copies the value and never links the two tasks.
			/// </summary>
			private Number    TaskNumberValue;
			/// <summary>
			/// Zero while the integer part is typed. After the decimal key it holds the divisor for
			/// the next fractional digit (10 for tenths, 100 for hundredths), and DoDigit
			/// multiplies it by ten after each digit.
			/// </summary>
			private double    DecimalFactorValue;
			/// <summary>
			/// Set once a number is finished: followed by an operator, produced by DoCalc or a
			/// function key, or recalled from memory or as π. DoDigit and DoDecimal then replace
			/// that number with a fresh zero instead of appending to it.
			/// </summary>
			private bool      IsSealedValue;

			/// <summary>
			/// One symbol per operator in enum order, so Symbols[(int)TaskType.Power] is '^'.
			/// </summary>
			static char[]     Symbols = new char[6] {'+', '-', 'x', '^', 'b', '/'};

			/// <summary>
			/// IsSealed keeps its default false, so a new number task accepts further digits.
			/// </summary>
			public Task(TaskType type)
			{
				DecimalFactor = 0;
				Type = type;
			}

			public TaskType Type
			{
				get
				{
					return TypeValue;
				}
				set
				{
					TypeValue = value;
				}
			}
			
			public Number TaskNumber
			{
				get
				{
					return TaskNumberValue;
				}
				set
				{
					TaskNumberValue = value;
				}
			}
			
			public double DecimalFactor
			{
				get
				{
					return DecimalFactorValue;
				}
				set
				{
					DecimalFactorValue = value;
				}
			}
			
			public bool IsSealed
			{
				get
				{
					return IsSealedValue;
				}
				set
				{
					IsSealedValue = value;
				}
			}

			public bool IsOperator()
			{
				// Relies on Add to Divide being consecutive enum values; Nil (-1) and TaskNumber
				// lie outside the range.
				return (Type >= TaskType.Add) && (Type <= TaskType.Divide);
			}

			public bool IsNumber()
			{
				return Type == TaskType.TaskNumber;
			}

			/// <summary>
			/// Convert.ToInt32 throws FormatException or OverflowException for text that is not a
			/// whole number in Int32 range, and every exception becomes false. So "5" gives true,
			/// while "2.5" and "3000000000" give false.
			/// </summary>
			public static bool IsInteger(string theValue)
			{
				try
				{
					Convert.ToInt32(theValue);
					return true;
				}
				catch
				{
					return false;
				}
			}

			/// <summary>
			/// Compares enum values with Divide taken as Multiply, ranking Add &lt; Subtract &lt;
			/// Multiply = Divide &lt; Power &lt; Binominal. DoCalc uses this to decide whether the
			/// operator already on its stack is applied first.
			/// </summary>
			public bool IsLessThanOrEqualTo(Task TaskCompare)
			{
				return (Type == TaskType.Divide ? TaskType.Multiply : Type)
					<= (TaskCompare.Type == TaskType.Divide ? TaskType.Multiply : TaskCompare.Type);
			}
			
			public override string ToString()
			{					
				string ToStringvalue;

				// Operators print as their symbol. Every other task, including a Nil task, prints
				// its number, which is 0 for a task that never received one.
				if (IsOperator())
				{
					ToStringvalue = new String(Symbols[(int)Type], 1);

				}
				else
				{
					ToStringvalue = TaskNumberValue.ToString();
				}
				return ToStringvalue;
			}
		};

		// the task list is a list of tasks used to store and evaluate the series 
		// messages 5 + 3 x 8 = as follows:
		//  1. Task with TaskType TaskNumber; TaskNumber 5
		//  2. Task with TaskType Add
		//  3. Task with TaskType TaskNumber; TaskNumber 3
		//  4. Task with TaskType Multiply
		//  5. Task with TaskType TaskNumber; TaskNumber 8
		//
		// Then the = event will be send to the form and will evaluated as follows:
		// 
		// Task with TaskType TaskNumber; TaskNumber 29

		private List<Task> TaskList = new List<Task>();
	    
	    // a special task, the so called memory task, which is used to store and 
	    // recall a result from the task list.
	    private Task MemoryTask = new Task(Task.TaskType.TaskNumber);
	    
	    // the commands sent by the buttons to DoCommand()
	    public enum Command
	    {
	    	MemorySet,
	    	MemoryRecall,
	    	MemoryClear,
	    	MemorySub,
	    	Add,
	    	Sub,
	    	Multiply,
	    	Div,
	    	Negative,
	    	One,
	    	Two,
	    	Three,
	    	Four,
	    	Five,
	    	Six,
	    	Seven,
	    	Eight,
	    	Nine,
	    	Zero,
	    	Dot,
	    	Equal,
	    	ClearEntry,
	    	CalcRecipro,
	    	CalcSqare,
	    	CalcRoot,
	    	CalcPower,
	    	Pi,
	    	Sin,
	    	Cos,
	    	Tan,
	    	OpFactorial,
	    	OpBinomial
	    };


		// This structure encapsulates the arithmetic of the pocket calculator.
		public struct Number 
		{
			/// <summary>
			/// All arithmetic works on this double, so results follow IEEE rules: Math.Sqrt of a
			/// negative gives NaN, and overflow gives infinity.
			/// </summary>
			private double numValue;
			
			public Number(double n)
			{
				numValue = n;
			}
			
			// Addition of two numbers
			public static Number Add(Number a, Number b)
			{
				return new Number(a.numValue + b.numValue);
			}
			// Getting the square root of a number
			public static Number Root(Number a)
			{
				return new Number(Math.Sqrt(a.numValue));
			}
			
			/// <summary>
			/// Math.Pow accepts any real exponent; for example, 2 ^ 0.5 gives about 1.414.
			/// </summary>
			public static Number Power(Number a, Number b)
			{
				return new Number(Math.Pow(a.numValue, b.numValue));
			}
			
			/// <summary>
			/// The operand is checked through its text and must convert to a positive Int32;
			/// otherwise -1 comes back as the error value. For 5 the loop multiplies 1·2·3·4·5 =
			/// 120, while 0, negatives and fractions such as 2.5 return -1. The product is a
			/// double, so from 171 on it exceeds the double range and becomes infinity.
			/// </summary>
			public static Number Factorial(Number a)
			{
				double result = 1;
				uint   operand = 0;
				
				string number = a.ToString();
				
				if (WupiCalculatorForm.Task.IsInteger(number))
				{	
					int tryout = int.Parse(number);
					
					if (tryout > 0)
					{
						operand = uint.Parse(number);
						for (int iterator = 1; iterator <= operand; iterator++)
						{
							result = result * iterator;
						}
						return new Number(result);
						
					}
				}
				// Number not valid ==> Error value
				return new Number(-1);
			}

			
			/// <summary>
			/// Both operands must convert to positive integers and n must be at least k; otherwise
			/// the result is -1. The first loop multiplies the top k factors of n! and the second
			/// builds k!, so n = 5, k = 2 gives (4·5)/(1·2) = 10. Because k must be above zero,
			/// (n,0) also yields -1.
			/// </summary>
			public static Number Binominal(Number a, Number b)
			{
				double result = 1;
				int    op_a = 0;
				int    op_b = 0;
				
				string number_a = a.ToString();
				string number_b = b.ToString();
				
				if (WupiCalculatorForm.Task.IsInteger(number_a) &&
					int.Parse(number_a) > 0	&&
					WupiCalculatorForm.Task.IsInteger(number_b) &&
					int.Parse(number_b) > 0)
				{	
					op_a = int.Parse(number_a);
					op_b = int.Parse(number_b);

					if (op_a >= op_b)
					{
						
						for (int i = op_a - op_b + 1; i <= op_a; i++)
						{
							result = result * i;
						}
						
						double result2 = 1;
		
						for (int j = 1; j <= op_b; j++)
						{
							result2 = result2 * j;
						}
						
						return new Number(result/result2);
					}
				}
				// Number not valid ==> Error value
				return new Number(-1);
			}
			
			// Subtraction with two numbers
			public static Number Subtract(Number a, Number b) 
			{
				return new Number(a.numValue - b.numValue);
			}
			// Multiplication of two numbers
			public static Number Multiply(Number a, Number b)
			{
				return new Number(a.numValue * b.numValue);
			}
			// Division of two numbers, a division by zero gives zero
			public static Number Divide(Number a, Number b)
			{
				// Exact comparison, so only a true zero divisor is caught; a tiny divisor such as
				// 1e-300 still divides normally.
				if (b.numValue == 0.0) 
				{
					return new Number(0);
				}
				return new Number(a.numValue / b.numValue);
			}
			// Some simple calculation functions
			public static Number Pi()
			{
				return new Number(Math.PI);
			}
			// Getting the tangens of a number using arguments in degrees
			public static Number TanDEG(Number a)
			{
				return new Number(Math.Tan(a.numValue * Math.PI / 180));
			}
			// Getting the tangens of a number using arguments in radians
			public static Number TanRAD(Number a)
			{
				return new Number(Math.Tan(a.numValue));
			}
			// Getting the sine of a number using arguments in degrees
			public static Number SinDEG(Number a)
			{
				return new Number(Math.Sin(a.numValue * Math.PI / 180));
			}
			// Getting the sine of a number using arguments in radians
			public static Number SinRAD(Number a)
			{
				return new Number(Math.Sin(a.numValue));
			}
			// Getting the cosine of a number using arguments in degrees
			public static Number CosDEG(Number a)
			{
				return new Number(Math.Cos(a.numValue * Math.PI / 180));
			}
			// Getting the cosine of a number using arguments in radians
			public static Number CosRAD(Number a)
			{
				return new Number(Math.Cos(a.numValue));
			}
			// Compare two numbers
			public static bool operator ==(Number a, Number b)
			{
				// Exact double comparison. DoOpFactorial and TaskEvalBinOp rely on it to detect
				// the -1 error value.
				return a.numValue == b.numValue;
			}

			public static bool operator !=(Number a, Number b)
			{
				return a.numValue != b.numValue;
			}

			/// <summary>
			/// Any argument that is not a Number, including null, gives false.
			/// </summary>
			public override bool Equals(object b)
			{
				return (b is Number) && (this.numValue == ((Number)b).numValue);
			}

			public override int GetHashCode()
			{
				// Truncates toward zero, so 2.7 and 2.2 share the hash 2. Equal values still
				// always get equal hashes, as Equals requires.
				return (int)(this.numValue);
			}

			/// <summary>
			/// Convert.ToString uses the current culture, so the display's decimal separator
			/// follows system settings. Factorial and Binominal parse this same text for their
			/// integer checks.
			/// </summary>
			public override string ToString()
			{
				return Convert.ToString(this.numValue);
			}
			
		} // Class Number
		
		// the groups of buttons which are switched on and off together
		public enum eModule 
		{
			/// <summary>
			/// Each name is a key for setModule. eSimpleOperations and eHighSec carry explicit
			/// values, but the code here only uses the names as switch cases.
			/// </summary>
			eMemory,
			eAngle,
			eFactorial,
			ePowerFunctions,
			eNumbers,
			eSimpleOperations = 7,
			eHighSec = 8
		};
		
		/// <summary>
		/// Called with bRevert 0, GetSystemMenu returns an editable handle to the window menu;
		/// handles travel as int, taken from Handle.ToInt32().
		/// </summary>
		[DllImport("user32.dll")]
		extern static int GetSystemMenu (int hwnd, int bRevert);
    
		/// <summary>
		/// Appends one entry to a menu. SetupSystemMenu uses it for the separator and for the entry
		/// whose identifier WndProc later matches.
		/// </summary>
		[DllImport("user32.dll")]
		extern static int AppendMenu (int hMenu, int Flags, int IDNewItem, string lpNewItem);

		/// <summary>
		/// Managed components are released only when disposing is true; the base form then releases
		/// the window.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Builds all controls. Every calculator button except On starts disabled, so nothing can
		/// touch TaskList before buttonOn_Click has called Reset. The display is read-only, so
		/// input arrives only through the buttons.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WupiCalculatorForm));
			this.textBoxDisplay = new System.Windows.Forms.TextBox();
			this.buttonOn = new System.Windows.Forms.Button();
			this.buttonOff = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.button8 = new System.Windows.Forms.Button();
			this.button9 = new System.Windows.Forms.Button();
			this.buttonMultipl = new System.Windows.Forms.Button();
			this.buttonSub = new System.Windows.Forms.Button();
			this.button0 = new System.Windows.Forms.Button();
			this.buttonDot = new System.Windows.Forms.Button();
			this.buttonEqual = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.textBoxMsg = new System.Windows.Forms.TextBox();
			this.buttonMC = new System.Windows.Forms.Button();
			this.buttonMSet = new System.Windows.Forms.Button();
			this.buttonMR = new System.Windows.Forms.Button();
			this.buttonDiv = new System.Windows.Forms.Button();
			this.buttonNeg = new System.Windows.Forms.Button();
			this.buttonC = new System.Windows.Forms.Button();
			this.buttonMSub = new System.Windows.Forms.Button();
			this.buttonCalcRecipro = new System.Windows.Forms.Button();
			this.buttonCalcSqare = new System.Windows.Forms.Button();
			this.buttonCalcPower = new System.Windows.Forms.Button();
			this.buttonCalcRoot = new System.Windows.Forms.Button();
			this.buttonPi = new System.Windows.Forms.Button();
			this.buttonTan = new System.Windows.Forms.Button();
			this.buttonCos = new System.Windows.Forms.Button();
			this.buttonSin = new System.Windows.Forms.Button();
			this.radioButtonRAD = new System.Windows.Forms.RadioButton();
			this.radioButtonDEG = new System.Windows.Forms.RadioButton();
			this.buttonOpBinomial = new System.Windows.Forms.Button();
			this.buttonOpFactorial = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelTicks = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBoxDisplay
			// 
			this.textBoxDisplay.BackColor = System.Drawing.SystemColors.Window;
			this.textBoxDisplay.Location = new System.Drawing.Point(12, 12);
			this.textBoxDisplay.Name = "textBoxDisplay";
			this.textBoxDisplay.ReadOnly = true;
			this.textBoxDisplay.Size = new System.Drawing.Size(304, 20);
			this.textBoxDisplay.TabIndex = 0;
			this.textBoxDisplay.Text = "0";
			this.textBoxDisplay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// buttonOn
			// 
			this.buttonOn.Location = new System.Drawing.Point(12, 49);
			this.buttonOn.Name = "buttonOn";
			this.buttonOn.Size = new System.Drawing.Size(36, 26);
			this.buttonOn.TabIndex = 1;
			this.buttonOn.Text = "On";
			this.buttonOn.UseVisualStyleBackColor = true;
			this.buttonOn.Click += new System.EventHandler(this.buttonOn_Click);
			// 
			// buttonOff
			// 
			this.buttonOff.Enabled = false;
			this.buttonOff.Location = new System.Drawing.Point(54, 49);
			this.buttonOff.Name = "buttonOff";
			this.buttonOff.Size = new System.Drawing.Size(32, 26);
			this.buttonOff.TabIndex = 2;
			this.buttonOff.Text = "Off";
			this.buttonOff.UseVisualStyleBackColor = true;
			this.buttonOff.Click += new System.EventHandler(this.buttonOff_Click);
			// 
			// button1
			// 
			this.button1.Enabled = false;
			this.button1.Location = new System.Drawing.Point(173, 106);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(32, 26);
			this.button1.TabIndex = 3;
			this.button1.Text = "1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Enabled = false;
			this.button2.Location = new System.Drawing.Point(209, 106);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(32, 26);
			this.button2.TabIndex = 4;
			this.button2.Text = "2";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// button3
			// 
			this.button3.Enabled = false;
			this.button3.Location = new System.Drawing.Point(245, 106);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(32, 26);
			this.button3.TabIndex = 5;
			this.button3.Text = "3";
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// button4
			// 
			this.button4.Enabled = false;
			this.button4.Location = new System.Drawing.Point(173, 135);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(32, 26);
			this.button4.TabIndex = 6;
			this.button4.Text = "4";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// button5
			// 
			this.button5.Enabled = false;
			this.button5.Location = new System.Drawing.Point(209, 135);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(32, 26);
			this.button5.TabIndex = 7;
			this.button5.Text = "5";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button6
			// 
			this.button6.Enabled = false;
			this.button6.Location = new System.Drawing.Point(245, 135);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(32, 26);
			this.button6.TabIndex = 8;
			this.button6.Text = "6";
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// button7
			// 
			this.button7.Enabled = false;
			this.button7.Location = new System.Drawing.Point(173, 164);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(32, 26);
			this.button7.TabIndex = 9;
			this.button7.Text = "7";
			this.button7.UseVisualStyleBackColor = true;
			this.button7.Click += new System.EventHandler(this.button7_Click);
			// 
			// button8
			// 
			this.button8.Enabled = false;
			this.button8.Location = new System.Drawing.Point(209, 164);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(32, 26);
			this.button8.TabIndex = 10;
			this.button8.Text = "8";
			this.button8.UseVisualStyleBackColor = true;
			this.button8.Click += new System.EventHandler(this.button8_Click);
			// 
			// button9
			// 
			this.button9.Enabled = false;
			this.button9.Location = new System.Drawing.Point(245, 164);
			this.button9.Name = "button9";
			this.button9.Size = new System.Drawing.Size(32, 26);
			this.button9.TabIndex = 11;
			this.button9.Text = "9";
			this.button9.UseVisualStyleBackColor = true;
			this.button9.Click += new System.EventHandler(this.button9_Click);
			// 
			// buttonMultipl
			// 
			this.buttonMultipl.Enabled = false;
			this.buttonMultipl.Location = new System.Drawing.Point(284, 106);
			this.buttonMultipl.Name = "buttonMultipl";
			this.buttonMultipl.Size = new System.Drawing.Size(32, 26);
			this.buttonMultipl.TabIndex = 12;
			this.buttonMultipl.Text = "x";
			this.buttonMultipl.UseVisualStyleBackColor = true;
			this.buttonMultipl.Click += new System.EventHandler(this.buttonMultipl_Click);
			// 
			// buttonSub
			// 
			this.buttonSub.Enabled = false;
			this.buttonSub.Location = new System.Drawing.Point(284, 135);
			this.buttonSub.Name = "buttonSub";
			this.buttonSub.Size = new System.Drawing.Size(32, 26);
			this.buttonSub.TabIndex = 13;
			this.buttonSub.Text = "-";
			this.buttonSub.UseVisualStyleBackColor = true;
			this.buttonSub.Click += new System.EventHandler(this.buttonSub_Click);
			// 
			// button0
			// 
			this.button0.Enabled = false;
			this.button0.Location = new System.Drawing.Point(173, 193);
			this.button0.Name = "button0";
			this.button0.Size = new System.Drawing.Size(32, 26);
			this.button0.TabIndex = 14;
			this.button0.Text = "0";
			this.button0.UseVisualStyleBackColor = true;
			this.button0.Click += new System.EventHandler(this.button0_Click);
			// 
			// buttonDot
			// 
			this.buttonDot.Enabled = false;
			this.buttonDot.Location = new System.Drawing.Point(209, 193);
			this.buttonDot.Name = "buttonDot";
			this.buttonDot.Size = new System.Drawing.Size(32, 26);
			this.buttonDot.TabIndex = 15;
			this.buttonDot.Text = ".";
			this.buttonDot.UseVisualStyleBackColor = true;
			this.buttonDot.Click += new System.EventHandler(this.buttonDot_Click);
			// 
			// buttonEqual
			// 
			this.buttonEqual.Enabled = false;
			this.buttonEqual.Location = new System.Drawing.Point(245, 193);
			this.buttonEqual.Name = "buttonEqual";
			this.buttonEqual.Size = new System.Drawing.Size(32, 26);
			this.buttonEqual.TabIndex = 16;
			this.buttonEqual.Text = "=";
			this.buttonEqual.UseVisualStyleBackColor = true;
			this.buttonEqual.Click += new System.EventHandler(this.buttonEqual_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Enabled = false;
			this.buttonAdd.Location = new System.Drawing.Point(284, 164);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(31, 55);
			this.buttonAdd.TabIndex = 17;
			this.buttonAdd.Text = "+";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// textBoxMsg
			// 
			this.textBoxMsg.Location = new System.Drawing.Point(10, 238);
			this.textBoxMsg.Multiline = true;
			this.textBoxMsg.Name = "textBoxMsg";
			this.textBoxMsg.ReadOnly = true;
			this.textBoxMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxMsg.Size = new System.Drawing.Size(300, 35);
			this.textBoxMsg.TabIndex = 18;
			// 
			// buttonMC
			// 
			this.buttonMC.Enabled = false;
			this.buttonMC.Location = new System.Drawing.Point(130, 106);
			this.buttonMC.Name = "buttonMC";
			this.buttonMC.Size = new System.Drawing.Size(32, 26);
			this.buttonMC.TabIndex = 19;
			this.buttonMC.Text = "MC";
			this.buttonMC.UseVisualStyleBackColor = true;
			this.buttonMC.Click += new System.EventHandler(this.buttonMC_Click);
			// 
			// buttonMSet
			// 
			this.buttonMSet.Enabled = false;
			this.buttonMSet.Location = new System.Drawing.Point(130, 192);
			this.buttonMSet.Name = "buttonMSet";
			this.buttonMSet.Size = new System.Drawing.Size(32, 26);
			this.buttonMSet.TabIndex = 20;
			this.buttonMSet.Text = "M+";
			this.buttonMSet.UseVisualStyleBackColor = true;
			this.buttonMSet.Click += new System.EventHandler(this.buttonMSet_Click);
			// 
			// buttonMR
			// 
			this.buttonMR.Enabled = false;
			this.buttonMR.Location = new System.Drawing.Point(130, 135);
			this.buttonMR.Name = "buttonMR";
			this.buttonMR.Size = new System.Drawing.Size(32, 26);
			this.buttonMR.TabIndex = 21;
			this.buttonMR.Text = "MR";
			this.buttonMR.UseVisualStyleBackColor = true;
			this.buttonMR.Click += new System.EventHandler(this.buttonMR_Click);
			// 
			// buttonDiv
			// 
			this.buttonDiv.Enabled = false;
			this.buttonDiv.Location = new System.Drawing.Point(283, 76);
			this.buttonDiv.Name = "buttonDiv";
			this.buttonDiv.Size = new System.Drawing.Size(32, 26);
			this.buttonDiv.TabIndex = 22;
			this.buttonDiv.Text = "/";
			this.buttonDiv.UseVisualStyleBackColor = true;
			this.buttonDiv.Click += new System.EventHandler(this.buttonDiv_Click);
			// 
			// buttonNeg
			// 
			this.buttonNeg.Enabled = false;
			this.buttonNeg.Location = new System.Drawing.Point(245, 76);
			this.buttonNeg.Name = "buttonNeg";
			this.buttonNeg.Size = new System.Drawing.Size(32, 26);
			this.buttonNeg.TabIndex = 23;
			this.buttonNeg.Text = "+/-";
			this.buttonNeg.UseVisualStyleBackColor = true;
			this.buttonNeg.Click += new System.EventHandler(this.buttonNeg_Click);
			// 
			// buttonC
			// 
			this.buttonC.Enabled = false;
			this.buttonC.Location = new System.Drawing.Point(173, 76);
			this.buttonC.Name = "buttonC";
			this.buttonC.Size = new System.Drawing.Size(66, 26);
			this.buttonC.TabIndex = 24;
			this.buttonC.Text = "C";
			this.buttonC.UseVisualStyleBackColor = true;
			this.buttonC.Click += new System.EventHandler(this.buttonC_Click);
			// 
			// buttonMSub
			// 
			this.buttonMSub.Enabled = false;
			this.buttonMSub.Location = new System.Drawing.Point(130, 164);
			this.buttonMSub.Name = "buttonMSub";
			this.buttonMSub.Size = new System.Drawing.Size(32, 26);
			this.buttonMSub.TabIndex = 25;
			this.buttonMSub.Text = "M-";
			this.buttonMSub.UseVisualStyleBackColor = true;
			this.buttonMSub.Click += new System.EventHandler(this.buttonMSub_Click);
			// 
			// buttonCalcRecipro
			// 
			this.buttonCalcRecipro.Enabled = false;
			this.buttonCalcRecipro.Location = new System.Drawing.Point(54, 193);
			this.buttonCalcRecipro.Name = "buttonCalcRecipro";
			this.buttonCalcRecipro.Size = new System.Drawing.Size(32, 26);
			this.buttonCalcRecipro.TabIndex = 26;
			this.buttonCalcRecipro.Text = "1/x";
			this.buttonCalcRecipro.UseVisualStyleBackColor = true;
			this.buttonCalcRecipro.Click += new System.EventHandler(this.buttonCalcRecipro_Click);
			// 
			// buttonCalcSqare
			// 
			this.buttonCalcSqare.Enabled = false;
			this.buttonCalcSqare.Location = new System.Drawing.Point(54, 164);
			this.buttonCalcSqare.Name = "buttonCalcSqare";
			this.buttonCalcSqare.Size = new System.Drawing.Size(32, 26);
			this.buttonCalcSqare.TabIndex = 27;
			this.buttonCalcSqare.Text = "x^2";
			this.buttonCalcSqare.UseVisualStyleBackColor = true;
			this.buttonCalcSqare.Click += new System.EventHandler(this.buttonCalcSqare_Click);
			// 
			// buttonCalcPower
			// 
			this.buttonCalcPower.Enabled = false;
			this.buttonCalcPower.Location = new System.Drawing.Point(54, 106);
			this.buttonCalcPower.Name = "buttonCalcPower";
			this.buttonCalcPower.Size = new System.Drawing.Size(32, 26);
			this.buttonCalcPower.TabIndex = 28;
			this.buttonCalcPower.Text = "x^y";
			this.buttonCalcPower.UseVisualStyleBackColor = true;
			this.buttonCalcPower.Click += new System.EventHandler(this.buttonCalcPower_Click);
			// 
			// buttonCalcRoot
			// 
			this.buttonCalcRoot.Enabled = false;
			this.buttonCalcRoot.Location = new System.Drawing.Point(54, 135);
			this.buttonCalcRoot.Name = "buttonCalcRoot";
			this.buttonCalcRoot.Size = new System.Drawing.Size(32, 26);
			this.buttonCalcRoot.TabIndex = 29;
			this.buttonCalcRoot.Text = "sqrt";
			this.buttonCalcRoot.UseVisualStyleBackColor = true;
			this.buttonCalcRoot.Click += new System.EventHandler(this.buttonCalcRoot_Click);
			// 
			// buttonPi
			// 
			this.buttonPi.Enabled = false;
			this.buttonPi.Location = new System.Drawing.Point(92, 106);
			this.buttonPi.Name = "buttonPi";
			this.buttonPi.Size = new System.Drawing.Size(32, 26);
			this.buttonPi.TabIndex = 30;
			this.buttonPi.Text = "Pi";
			this.buttonPi.UseVisualStyleBackColor = true;
			this.buttonPi.Click += new System.EventHandler(this.buttonPi_Click);
			// 
			// buttonTan
			// 
			this.buttonTan.Enabled = false;
			this.buttonTan.Location = new System.Drawing.Point(92, 135);
			this.buttonTan.Name = "buttonTan";
			this.buttonTan.Size = new System.Drawing.Size(32, 26);
			this.buttonTan.TabIndex = 31;
			this.buttonTan.Text = "tan";
			this.buttonTan.UseVisualStyleBackColor = true;
			this.buttonTan.Click += new System.EventHandler(this.buttonTan_Click);
			// 
			// buttonCos
			// 
			this.buttonCos.Enabled = false;
			this.buttonCos.Location = new System.Drawing.Point(92, 164);
			this.buttonCos.Name = "buttonCos";
			this.buttonCos.Size = new System.Drawing.Size(32, 26);
			this.buttonCos.TabIndex = 32;
			this.buttonCos.Text = "cos";
			this.buttonCos.UseVisualStyleBackColor = true;
			this.buttonCos.Click += new System.EventHandler(this.buttonCos_Click);
			// 
			// buttonSin
			// 
			this.buttonSin.Enabled = false;
			this.buttonSin.Location = new System.Drawing.Point(92, 192);
			this.buttonSin.Name = "buttonSin";
			this.buttonSin.Size = new System.Drawing.Size(32, 26);
			this.buttonSin.TabIndex = 33;
			this.buttonSin.Text = "sin";
			this.buttonSin.UseVisualStyleBackColor = true;
			this.buttonSin.Click += new System.EventHandler(this.buttonSin_Click);
			// 
			// radioButtonRAD
			// 
			this.radioButtonRAD.AutoSize = true;
			this.radioButtonRAD.Enabled = false;
			this.radioButtonRAD.Location = new System.Drawing.Point(56, 11);
			this.radioButtonRAD.Name = "radioButtonRAD";
			this.radioButtonRAD.Size = new System.Drawing.Size(48, 17);
			this.radioButtonRAD.TabIndex = 34;
			this.radioButtonRAD.Text = "RAD";
			this.radioButtonRAD.UseVisualStyleBackColor = true;
			// 
			// radioButtonDEG
			// 
			this.radioButtonDEG.AutoSize = true;
			this.radioButtonDEG.Checked = true;
			this.radioButtonDEG.Enabled = false;
			this.radioButtonDEG.Location = new System.Drawing.Point(2, 11);
			this.radioButtonDEG.Name = "radioButtonDEG";
			this.radioButtonDEG.Size = new System.Drawing.Size(48, 17);
			this.radioButtonDEG.TabIndex = 35;
			this.radioButtonDEG.TabStop = true;
			this.radioButtonDEG.Text = "DEG";
			this.radioButtonDEG.UseVisualStyleBackColor = true;
			// 
			// buttonOpBinomial
			// 
			this.buttonOpBinomial.Enabled = false;
			this.buttonOpBinomial.Location = new System.Drawing.Point(12, 135);
			this.buttonOpBinomial.Name = "buttonOpBinomial";
			this.buttonOpBinomial.Size = new System.Drawing.Size(36, 26);
			this.buttonOpBinomial.TabIndex = 36;
			this.buttonOpBinomial.Text = "(n,k)";
			this.buttonOpBinomial.UseVisualStyleBackColor = true;
			this.buttonOpBinomial.Click += new System.EventHandler(this.buttonOpBinomial_Click);
			// 
			// buttonOpFactorial
			// 
			this.buttonOpFactorial.Enabled = false;
			this.buttonOpFactorial.Location = new System.Drawing.Point(12, 106);
			this.buttonOpFactorial.Name = "buttonOpFactorial";
			this.buttonOpFactorial.Size = new System.Drawing.Size(36, 26);
			this.buttonOpFactorial.TabIndex = 37;
			this.buttonOpFactorial.Text = "n!";
			this.buttonOpFactorial.UseVisualStyleBackColor = true;
			this.buttonOpFactorial.Click += new System.EventHandler(this.buttonOpFactorial_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonDEG);
			this.groupBox1.Controls.Add(this.radioButtonRAD);
			this.groupBox1.Location = new System.Drawing.Point(173, 38);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(123, 34);
			this.groupBox1.TabIndex = 38;
			this.groupBox1.TabStop = false;
			// 
			// labelTicks
			// 
			this.labelTicks.AutoSize = true;
			this.labelTicks.Location = new System.Drawing.Point(244, 222);
			this.labelTicks.Name = "labelTicks";
			this.labelTicks.Size = new System.Drawing.Size(33, 13);
			this.labelTicks.TabIndex = 39;
			this.labelTicks.Text = "Ticks";
			// 
			// WupiCalculatorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(319, 281);
			this.Controls.Add(this.labelTicks);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonOpFactorial);
			this.Controls.Add(this.buttonOpBinomial);
			this.Controls.Add(this.buttonSin);
			this.Controls.Add(this.buttonCos);
			this.Controls.Add(this.buttonTan);
			this.Controls.Add(this.buttonPi);
			this.Controls.Add(this.buttonCalcRoot);
			this.Controls.Add(this.buttonCalcPower);
			this.Controls.Add(this.buttonCalcSqare);
			this.Controls.Add(this.buttonCalcRecipro);
			this.Controls.Add(this.buttonMSub);
			this.Controls.Add(this.buttonC);
			this.Controls.Add(this.buttonNeg);
			this.Controls.Add(this.buttonDiv);
			this.Controls.Add(this.buttonMR);
			this.Controls.Add(this.buttonMSet);
			this.Controls.Add(this.buttonMC);
			this.Controls.Add(this.textBoxMsg);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonEqual);
			this.Controls.Add(this.buttonDot);
			this.Controls.Add(this.button0);
			this.Controls.Add(this.buttonSub);
			this.Controls.Add(this.buttonMultipl);
			this.Controls.Add(this.button9);
			this.Controls.Add(this.button8);
			this.Controls.Add(this.button7);
			this.Controls.Add(this.button6);
			this.Controls.Add(this.button5);
			this.Controls.Add(this.button4);
			this.Controls.Add(this.button3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.buttonOff);
			this.Controls.Add(this.buttonOn);
			this.Controls.Add(this.textBoxDisplay);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "WupiCalculatorForm";
			this.Text = "WupiCalculator C#";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		// This is the class constructor, this function is called when the the form is instantiated.
		// it simply initializes the Graphics User Interface components and sets up the system menu.

		public WupiCalculatorForm()
		{
			// Controls must exist before anything refers to them.
			InitializeComponent();

			// Reading Handle inside SetupSystemMenu creates the window handle early, so the extra
			// menu entries exist before the form is first shown.
			SetupSystemMenu();
		}

		// The main entry point of the application: it runs the calculator window.
		[STAThread]
		static void Main()
		{
			Application.Run(new WupiCalculatorForm());
		}
		
		// adds a separator and an "About" entry to the system menu of the window
		private void SetupSystemMenu () 
		{
			int hSysMenu;
			hSysMenu = GetSystemMenu (this.Handle.ToInt32(), 0);
			AppendMenu (hSysMenu, 0xA00, 0, null);
			// WndProc checks for the identifier 1608 to open the about dialog, so both places must
			// use the same value.
			AppendMenu (hSysMenu, 0x0, 1608, "About CM Calculator");
		}

		// override the WndProc function of the winform class and catch the about message
		// everything else is handled all over standard.
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// The base handler runs first, so normal system commands keep working and the about
			// dialog opens only after the message is processed.
			base.WndProc(ref m);
			if (m.Msg == 0x0112) // WM_SYSCOMMAND
			{
				if (m.WParam.ToInt32() == 1608) 
				{
					AboutForm about = new AboutForm();
					// ShowDialog is modal and blocks until the dialog closes.
					about.ShowDialog();
					about.Dispose();
				}
			}
		}
		
		// Load handler for the window
		private void Form1_Load(object sender,System.EventArgs e)
		{
		}
		
		// Store a number (new) onto the end of the list task.
		private void AddNumberTask(Number number)
		{
				// New number tasks are unsealed with DecimalFactor 0, so further digits extend
				// them as an integer.
				Task task = new Task(Task.TaskType.TaskNumber);
				task.TaskNumber = number;
				TaskList.Add(task);
		}

		// Store an operator on the end of the list of tasks.
		private void AddOperatorTask(Task.TaskType type)
		{
			Task task = new Task(type);
			TaskList.Add(task);
		}

		// Remove the task at the end of the list of tasks.
	    private void RemoveCurrentTask()
		{
			if ((TaskList != null) && (TaskList.Count > 0))
			{
				TaskList.RemoveAt(TaskList.Count - 1);
			}
		}

		// Returns the frist task from the beginning of the queue of
		// tasks and remove it.
		private Task FetchTask()
		{
			// Removes from the front, so DoCalc reads tasks in the order they were entered. An
			// empty list yields a Nil task, which ends DoCalc's loop.
			if ((TaskList != null) && (TaskList.Count > 0))
			{
				Task task = TaskList[0];
				TaskList.RemoveAt(0);
				return task;
			}
			// empty list!
			return new Task(Task.TaskType.Nil);
		}

		// Returns the task at the end of the queue of tasks, without 
		// removing it.
		private Task CurrentTask()
		{
			// On an empty list this returns a fresh Nil task that is not part of the list, so any
			// change made through it is lost.
			if ((TaskList != null) && (TaskList.Count > 0))
			{
				return TaskList[TaskList.Count - 1];
			}
			// empty list!
			return new Task(Task.TaskType.Nil);
		}

		// Clear the queue of tasks, i.e. delete all tasks from it.
		private void Reset()
		{
			// Leaves a single 0, so the list always starts with a number and CurrentTask has
			// something to show. It is called at switch-on and inside DoCalc.
			TaskList.Clear();
			AddNumberTask(new Number(0));
		}

		// Based on the current task: 
		// ============================================
		// if the last task is a number that isn't zero, it is set to zero; if it is zero, it is removed
		// if the last task is an operator, the operator is removed


		public void DoClearCurrentTask()
		{
			if (CurrentTask().IsNumber())
			{
				// Edge case where user has just entered a number and
				// presses clear; the expected behavior is to clear
				// the number itself, partly because they also get a
				// chance to press clear again which then deletes the
				// operator.
				if ((CurrentTask().TaskNumber == new Number(0)) && (TaskList.Count > 1))
				{
					RemoveCurrentTask();
					return;
				}
				RemoveCurrentTask();
				AddNumberTask(new Number(0));
			}
			else if (CurrentTask().IsOperator())
			{
				RemoveCurrentTask();
			}
		}

		
		/// <summary>
		/// A second operator in a row replaces the first, so 5 + x becomes 5 x. The number before
		/// an operator is sealed, so if the operator is removed later, the next digit starts a new
		/// number instead of extending the old one.
		/// </summary>
		public void DoOperator(Task.TaskType type)
		{
			if (CurrentTask().IsOperator())
			{
				RemoveCurrentTask();
			}
			else if (CurrentTask().IsNumber())
			{
				CurrentTask().IsSealed = true;
			}

			AddOperatorTask(type);
		}

		// Set the decimal point - used with the decimal key.
		public void DoDecimal()
		{
			// A sealed number (a result or recalled value) is dropped like in DoDigit. After an
			// operator, or on an empty list, the decimal key starts a new 0, so ". 5" enters 0.5.
			if (CurrentTask().IsNumber() && CurrentTask().IsSealed)
			{
				RemoveCurrentTask();
			}
			if (!CurrentTask().IsNumber())
			{
				AddNumberTask(new Number(0));
			}

			// A second decimal key in the same number leaves the factor unchanged, so "1..5" still
			// gives 1.5.
			if (CurrentTask().DecimalFactor == 0)
			{
				CurrentTask().DecimalFactor = 10;
			}
		}

		public void DoMemorySet()
		{
			// If the last entry is an operator, nothing is stored. MemoryTask starts as the number
			// 0, so MR before any store recalls 0.
			if (CurrentTask().IsNumber())
			{
				MemoryTask.Type = Task.TaskType.TaskNumber;
				MemoryTask.TaskNumber = CurrentTask().TaskNumber;
			}
		}
		
		public void DoCalcRoot()
		{
			if (CurrentTask().IsNumber())
			{
				// For a negative number, Math.Sqrt gives NaN.
				CurrentTask().TaskNumber = Number.Root(CurrentTask().TaskNumber);
				CurrentTask().IsSealed = true;
			}
		}

		public void DoCalcSqare()
		{
			if (CurrentTask().IsNumber())
			{
				CurrentTask().TaskNumber = Number.Multiply(CurrentTask().TaskNumber, CurrentTask().TaskNumber);
				CurrentTask().IsSealed = true;
			}
		}


		public void DoNegative()
		{
			if (CurrentTask().IsNumber())
			{
				CurrentTask().TaskNumber = Number.Multiply(CurrentTask().TaskNumber, new Number(-1));
			}
		}

		public void DoCalcReci()
		{
			if (CurrentTask().IsNumber())
			{
				// The reciprocal goes through Divide, so 1/x of 0 shows 0 rather than infinity.
				CurrentTask().TaskNumber = Number.Divide(new Number(1), CurrentTask().TaskNumber);
				CurrentTask().IsSealed = true;
			}
		}


		public void DoMemoryClear()
		{
			// Only the type changes and the stored value stays. DoMemoryRecall ignores memory
			// until DoMemorySet or DoMemorySub makes it a number again.
			MemoryTask.Type = Task.TaskType.Nil;
		}

		// Store the negated current number in memory.
		public void DoMemorySub()
		{
			// Replaces the memory with the negated value rather than subtracting from what was
			// stored.
			if (CurrentTask().IsNumber())
			{
				MemoryTask.Type = Task.TaskType.TaskNumber;

				// operand = 1000
				MemoryTask.TaskNumber = CurrentTask().TaskNumber;

				// operand = -1000
				MemoryTask.TaskNumber = Number.Multiply(MemoryTask.TaskNumber, new Number(-1));
			}
		}

		public void DoMemoryRecall()
		{
			// The recalled value replaces a number being typed, or follows an operator as its
			// second operand. Sealing makes the next digit start a new number rather than extend
			// the recalled one.
			if (MemoryTask.IsNumber())
			{
				if (CurrentTask().IsNumber())
				{
					RemoveCurrentTask();
				}
				AddNumberTask(MemoryTask.TaskNumber);
				CurrentTask().IsSealed = true;
			}
		}
		
		public void DoPi()
		{
			// Like a recalled value, π replaces a number being typed or follows an operator, and
			// is sealed so that the next digit starts a new number.
			if (CurrentTask().IsNumber())
			{
				RemoveCurrentTask();
			}
			AddNumberTask(Number.Pi());
			CurrentTask().IsSealed = true;
		}

		public void DoSin()
		{
			if (CurrentTask().IsNumber())
			{
				// Degrees are multiplied by π/180, so 30 gives about 0.5; in RAD mode the value
				// goes straight to Math.Sin.
				if (radioButtonDEG.Checked)
				{
					CurrentTask().TaskNumber = Number.SinDEG(CurrentTask().TaskNumber);	
				}
				else
				{
					CurrentTask().TaskNumber = Number.SinRAD(CurrentTask().TaskNumber);
				}
				CurrentTask().IsSealed = true;
			}
		}
		
		public void DoCos()
		{
			if (CurrentTask().IsNumber())
			{
				if (radioButtonDEG.Checked)
				{
					// In degrees 60 gives about 0.5; in RAD mode the value goes straight to
					// Math.Cos.
					CurrentTask().TaskNumber = Number.CosDEG(CurrentTask().TaskNumber);	
				}
				else
				{
					CurrentTask().TaskNumber = Number.CosRAD(CurrentTask().TaskNumber);
				}
				CurrentTask().IsSealed = true;
			}
		}

		public void DoTan()
		{
			if (CurrentTask().IsNumber())
			{
				if (radioButtonDEG.Checked)
				{
					// In degrees 45 gives about 1. Because π/2 is not exact as a double, 90 gives
					// a very large finite value rather than infinity.
					CurrentTask().TaskNumber = Number.TanDEG(CurrentTask().TaskNumber);	
				}
				else
				{
					CurrentTask().TaskNumber = Number.TanRAD(CurrentTask().TaskNumber);
				}
				CurrentTask().IsSealed = true;
			}
		}
		
		/// <summary>
		/// buttonOpFactorial_Click charges the units before this runs, so an invalid operand still
		/// costs them. In that case only a message is logged and the number stays unchanged.
		/// </summary>
		public void DoOpFactorial()
		{
			if (CurrentTask().IsNumber())
			{
				try
				{
					// return code -1 occures during faulty conversion by number.factorial, so :
					if(Number.Factorial(CurrentTask().TaskNumber) == new Number(-1))
					{
						// Factorial is computed once here to test for -1 and again to store the
						// result. The exception is thrown and caught locally only to route the
						// error text into the message field.
						throw new FormatException("Operand needs to be a positive Integer!");	
					}
					else
					{
						CurrentTask().TaskNumber = Number.Factorial(CurrentTask().TaskNumber);
						CurrentTask().IsSealed = true;
					}
				}
				catch (System.FormatException exc)
				{
					setMessage("Error in factorial function: " + exc.Message);
				}
			}
		}
		
		// This function is used to enter the digits of the operands of a task.
		public void DoDigit(int n)

		{
			
			// if the task type is TaskNumber and it is allready closed (sealed operand)
			// a new task is created and terminates the existing task.
			
			if ((CurrentTask().Type == Task.TaskType.TaskNumber)
				&& CurrentTask().IsSealed)
			{
				// A sealed number (a result or recalled value) is replaced by a fresh 0, so the
				// digit starts a new entry.
				RemoveCurrentTask();
				AddNumberTask(new Number(0));				
			}
			
			// the digit is appended to the current number
			if (CurrentTask().Type == Task.TaskType.TaskNumber)
			{
				Task task = CurrentTask();
				// After +/- the digit takes the number's sign, so 1 +/- 2 gives -12.
				if (task.TaskNumber.ToString().StartsWith("-"))
				{
					n = -n;
				}
				// Integer part: each digit shifts the number one place, so 12 followed by 3 gives
				// 12·10 + 3 = 123.
				if (task.DecimalFactor == 0)
				{
					// Simulation eines Taschenrechners: 
					// 1. Stelle: 1*1 = 1      Vorkommastelle
					// 2. Stelle: 1*10 = 10    Vorkommastelle
					// 3. Stelle: 1*100 = 100  Vorkommastelle
					// n-te Stelle: 1 * 10 ^ n
					task.TaskNumber = Number.Add(Number.Multiply	
						(task.TaskNumber, new Number(10)), new Number(n));
				}
				else
				{
					// 1. Stelle: 1/10 = 0,1    1. Nachkommastelle
					// 2. Stelle: 1/100 = 0,01  2. Nachkommastelle
					// n-te Stelle: 1 * 10 ^ -n
			
					task.TaskNumber = Number.Add(task.TaskNumber,
						Number.Divide(new Number(n), new Number(task.DecimalFactor)));

					// Fraction part: with 12 and factor 10, digit 5 adds 5/10 to give 12.5 and
					// factor 100; a following 3 adds 3/100 to give 12.53. The value is a double,
					// so long fractions can show rounding.
					task.DecimalFactor = task.DecimalFactor * 10;
				}
			}
			// otherwise (e.g. after an operator) the digit starts a new number
			else
			{
				// After an operator, or on an empty list, the digit becomes a new unsealed number.
				AddNumberTask(new Number(n));
			}
		}

		// Does one binary operation on the two subroutine, i.e. 
		// if there are 3 simple tasks: 1. 5 2. '+' 3. 3, this 
		// function adds the first and the last with '+' as third.        
		private static void DoBinaryEval(Stack<Task> operatorStack, Stack<Task> numberStack)
		{
			// Look for the '+' in this example
			Task operatorTask = operatorStack.Pop();

			// for getting 5 and 3
			Task bTask, aTask;
		
			// for adressing only
			bTask = numberStack.Pop();
			// b is popped first because it was pushed last, so the entered order a op b is kept:
			// for 8 - 2, 2 is popped, then 8, giving 6.
			aTask = numberStack.Pop();

			// push the result on the floor
			numberStack.Push(TaskEvalBinOp(operatorTask, aTask, bTask));
		}

		// Clear the field: finish the calculation and enter a zero.
		public void DoClearField()
		{
			// DoCalc leaves a sealed result. The nested Zero command replaces it with a fresh 0
			// and refreshes the display, and the outer DoCommand refreshes it again.
			DoCalc();
			DoCommand(Command.Zero);
		}

		// Evaluate the list of tasks and replace it by a single sealed
		// number task holding the result.
		public void DoCalc()
		{
			// Two-stack evaluation of the infix list: numbers go on numberStack and operators on
			// operatorStack.
			Stack<Task> operatorStack = new Stack<Task>();
			Stack<Task> numberStack = new Stack<Task>();

			// a trailing operator has no second operand
			if (CurrentTask().IsOperator())
			{
				// So "5 + =" evaluates as just 5.
				RemoveCurrentTask();
			}

			Task task;
			// FetchTask empties TaskList from the front; the Nil task it returns once the list is
			// empty ends the loop.
			while ((task = FetchTask()).Type != Task.TaskType.Nil)
			{
				if (task.IsNumber())
				{
					numberStack.Push(task);
				}
				else if (task.IsOperator())
				{
					// Operators on the stack with equal or higher rank are applied, one after the
					// other, before the new one is pushed. For 2 x 3 + 4, Add ranks below Multiply,
					// so 2·3 = 6 is reduced here and the end gives 6 + 4 = 10; for 10 - 2 x 3 - 1
					// both 2·3 and 10 - 6 are reduced before the second -, giving 3. For 5 + 3 x 8
					// nothing is reduced here, and the final loop gives 3·8 = 24, then 5 + 24 = 29.
					while ((operatorStack.Count > 0) && task.IsLessThanOrEqualTo(operatorStack.Peek()))
					{
						DoBinaryEval(operatorStack, numberStack);
					}
					operatorStack.Push(task);
				}
			}

			// Remaining operators apply from the top of the stack, that is right to left.
			while (operatorStack.Count > 0)
			{
				DoBinaryEval(operatorStack, numberStack);
			}

			// Needs at least one number, because Stack.Pop on an empty stack throws
			// InvalidOperationException. The 0 that Reset places at switch-on keeps the list from
			// starting empty, and each DoCalc leaves a result behind.
			task = numberStack.Pop();
			// Reset followed by RemoveCurrentTask clears the list completely, so the result
			// becomes the only task.
			Reset();
			RemoveCurrentTask();
			AddNumberTask(task.TaskNumber);
			// Sealing makes the next digit start a new number, while the next operator continues
			// the calculation with the result.
			CurrentTask().IsSealed = true;
		}


		// takes a given operator and returns the result
		private static Task TaskEvalBinOp(Task taskOp, Task aTask, Task bTask)
		{
			// The result starts as an unsealed number 0 with DecimalFactor 0, ready to serve as an
			// operand for the next operator.
			Task result = new Task(Task.TaskType.TaskNumber);

			switch (taskOp.Type)
			{
				case Task.TaskType.Add:
					result.TaskNumber = Number.Add(aTask.TaskNumber, bTask.TaskNumber);
					break;

				case Task.TaskType.Subtract:
					result.TaskNumber = Number.Subtract(aTask.TaskNumber, bTask.TaskNumber);
					break;

				case Task.TaskType.Multiply:
					result.TaskNumber = Number.Multiply(aTask.TaskNumber, bTask.TaskNumber);
					break;

				case Task.TaskType.Divide:
					result.TaskNumber = Number.Divide(aTask.TaskNumber, bTask.TaskNumber);
					break;

				case Task.TaskType.Power:
					result.TaskNumber = Number.Power(aTask.TaskNumber, bTask.TaskNumber);
					break;
				
				case Task.TaskType.Binominal:
				
				// Binominal is evaluated twice, once to test for -1 and once to store it. Either
				// way an invalid pair ends up as -1 on the display.
				if(Number.Binominal(aTask.TaskNumber, bTask.TaskNumber) == new Number(-1))
				{
					result.TaskNumber = new Number(-1);
				}
				else
				{
					result.TaskNumber = Number.Binominal(aTask.TaskNumber, bTask.TaskNumber);
				}

				break;
			}
			return result;
		}

		
		// Get command from widgets and evaluate its action.
		private void DoCommand(Command cmd)
		{
			// Each command changes TaskList through one Do method; a command without a case
			// changes nothing.
			switch (cmd)
			{
				case Command.Sub:
				DoOperator(Task.TaskType.Subtract);
				break;

				case Command.Add:
				DoOperator(Task.TaskType.Add);
				break;

				case Command.Div:
				DoOperator(Task.TaskType.Divide);
				break;

				case Command.Multiply:
				DoOperator(Task.TaskType.Multiply);
				break;

				case Command.CalcPower:
				DoOperator(Task.TaskType.Power);
				break;

				case Command.OpBinomial:
				DoOperator(Task.TaskType.Binominal);
				break;

				case Command.Negative:
				DoNegative();
				break;


				case Command.Dot:
				DoDecimal();
				break;

				case Command.Zero:
				DoDigit(0);
				break;

				case Command.One:
				DoDigit(1);
				break;

				case Command.Two:
				DoDigit(2);
				break;

				case Command.Three:
				DoDigit(3);
				break;

				case Command.Four:
				DoDigit(4);
				break;

				case Command.Five:
				DoDigit(5);
				break;

				case Command.Six:
				DoDigit(6);
				break;

				case Command.Seven:
				DoDigit(7);
				break;

				case Command.Eight:
				DoDigit(8);
				break;

				case Command.Nine:
				DoDigit(9);
				break;
			
				case Command.Equal:
				DoCalc();
				break;

				case Command.ClearEntry:
				DoClearField();
				break;

				case Command.MemorySub:
				DoMemorySub();
				break;

				case Command.MemorySet:
				DoMemorySet();
				break;

				case Command.MemoryRecall:
				DoMemoryRecall();
				break;

				case Command.MemoryClear:
				DoMemoryClear();
				break;

				case Command.CalcRecipro:
				DoCalcReci();
				break;

				case Command.CalcRoot:
				DoCalcRoot();
				break;

				case Command.CalcSqare:
				DoCalcSqare();
				break;

				case Command.Pi:
				DoPi();
				break;

				case Command.Sin:
				DoSin();
				break;

				case Command.Cos:
				DoCos();
				break;

				case Command.Tan:
				DoTan();
				break;

				case Command.OpFactorial:
				DoOpFactorial();
				break;
			}
			// show the current number on the display
			if (CurrentTask().IsNumber())
			{	
				// After an operator the display keeps showing the previous number, because only
				// number tasks are shown.
				textBoxDisplay.Text = CurrentTask().ToString();
			}
		}
		
		// "Event Handling" - a button may be pressed and a command is send to the DoCommand()
		private void button1_Click(object sender, System.EventArgs e)
		{
			// Digit, memory, decimal, sign, clear, Pi and equal buttons go straight to DoCommand
			// without charging any units.
			DoCommand(Command.One);
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Two);
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Three);
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Four);
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Five);
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Six);
		}

		private void button7_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Seven);
		}

		private void button8_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Eight);
		}

		private void button9_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Nine);
		}

		private void button0_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Zero);
		}

		private void buttonMC_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.MemoryClear);
		}

		private void buttonMSet_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.MemorySet);
		}

		private void buttonMR_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.MemoryRecall);
		}

		private void buttonMSub_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.MemorySub);
		}

		private void buttonEqual_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Equal);
		}

		private void buttonDot_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Dot);
		}

		private void buttonNeg_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Negative);
		}

		private void buttonC_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.ClearEntry);
		}

		private void buttonPi_Click(object sender, System.EventArgs e)
		{
			DoCommand(Command.Pi);
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// Units are charged before the command runs; if the charge fails, a message is logged
			// and the operator is not entered. The first argument 1 matches the one used by
			// CheckLicense and QueryInfo. The second argument is 1 for the four basic operators, 2
			// for the power group, 5 for trigonometry and 10 for factorial and binomial.
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,1)==false)
			{
				setMessage("UnitCounter decrease on add operation failed!");
				return;
			}
			// SetTicks runs before DoCommand, so when this charge used the last units, the buttons
			// are disabled first and the operation is still applied.
			SetTicks();
			DoCommand(Command.Add);	
		}

		private void buttonSub_Click(object sender, System.EventArgs e)
		{
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,1)==false)
			{
				setMessage("UnitCounter decrease on subtraction operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.Sub);
		}
		
		private void buttonMultipl_Click(object sender, System.EventArgs e)
		{
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,1)==false)
			{
				setMessage("UnitCounter decrease on multiplication operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.Multiply);
		}
		
		private void buttonDiv_Click(object sender, System.EventArgs e)
		{
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,1)==false)
			{
				setMessage("UnitCounter decrease on division operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.Div);
		}

		private void buttonCalcRecipro_Click(object sender, System.EventArgs e)
		{
			// Second argument 2, the same as for square, root and power.
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,2)==false)
			{
				setMessage("UnitCounter decrease on reciprocal operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.CalcRecipro);
		}
		
		private void buttonCalcSqare_Click(object sender, System.EventArgs e)
		{
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,2)==false)
			{
				setMessage("UnitCounter decrease on sqare operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.CalcSqare);
		}

		private void buttonCalcRoot_Click(object sender, System.EventArgs e)
		{
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,2)==false)
			{
				setMessage("UnitCounter decrease on root operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.CalcRoot);
		}
		
		private void buttonCalcPower_Click(object sender, System.EventArgs e)
		{
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,2)==false)
			{
				setMessage("UnitCounter decrease on power operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.CalcPower);
		}

		private void buttonSin_Click(object sender, System.EventArgs e)
		{
			// Second argument 5, the same as for cos and tan.
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,5)==false)
			{
				setMessage("UnitCounter decrease on sin operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.Sin);
		}
		
		private void buttonTan_Click(object sender, System.EventArgs e)
		{
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,5)==false)
			{
				setMessage("UnitCounter decrease on tan operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.Tan);
		}
		
		private void buttonCos_Click(object sender, System.EventArgs e)
		{
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,5)==false)
			{
				setMessage("UnitCounter decrease on cos operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.Cos);
		}
		
		private void buttonOpFactorial_Click(object sender, System.EventArgs e)
		{
			// Second argument 10, charged even when the operand later proves invalid for a
			// factorial.
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,10)==false)
			{
				setMessage("UnitCounter decrease on factorial operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.OpFactorial);
		}
		
		private void buttonOpBinomial_Click(object sender, System.EventArgs e)
		{
			if (WupiEngine.Wupi.DecreaseUnitCounter(1,10)==false)
			{
				setMessage("UnitCounter decrease on binominal operation failed!");
				return;
			}
			SetTicks();
			DoCommand(Command.OpBinomial);
		}

		private	void setMessage(string message)
		{
			// Every caller uses this overload, so each message is added on a new line.
			setMessage(message, true);
		}
		
		/* setMessage writes the current time and the given message into the message field.
			If append is false, the field is cleared first, otherwise the message
			is added on a new line.
		
			e.g. 
			------
			11:13:52 PM: Successfully checking license
	        ------
        */
		private void setMessage(string message, bool append)
		{
			// The field is separated or cleared only when it already holds text, so the first
			// message never starts with an empty line.
			if (textBoxMsg.TextLength > 0)
				if (!append)
					textBoxMsg.Text = "";
				else
					textBoxMsg.Text += "\r\n";

			// The time comes from DateTime.Now as a long time string in the current culture.
			textBoxMsg.Text += System.DateTime.Now.ToLongTimeString() + ": " + message;
			// Moving the caret to the end and scrolling keeps the newest line visible in the small
			// box.
			textBoxMsg.Select(textBoxMsg.TextLength, 0);
			textBoxMsg.ScrollToCaret();
		}
		
		// shows the remaining ticks; switches the calculator off when none are left
		private void SetTicks()
		{
			int str_Ticks = 0;
			// Reads the ticks for license 1 after the charge has been made.
			str_Ticks=WupiEngine.Wupi.QueryInfo(1,WupiEngine.QueryInfoOption.UnitCounter);
			
			// Zero or a negative count switches the calculator off; disable also clears the
			// display and the message field before the label is set.
			if (str_Ticks < 1)
			{
				disable();
				labelTicks.Text 	 = "Ticks = 0";
			}
			else
			{
				labelTicks.Text = "Ticks: " + str_Ticks.ToString();
			}
		}
		
		/// <summary>
		/// Each case sets Enabled for one fixed button group and leaves the other groups alone;
		/// passing bOn as false locks that group again.
		/// </summary>
		private void setModule(eModule eMod, bool bOn)
		{
			switch (eMod)
			{
			case eModule.eMemory:
				this.buttonMC.Enabled			=	bOn;
				this.buttonMR.Enabled			=	bOn;
				this.buttonMSet.Enabled			=	bOn;
				this.buttonMSub.Enabled			=	bOn;
				break;

			case eModule.eAngle:
				this.buttonPi.Enabled			=	bOn;
				this.buttonCos.Enabled			=	bOn;
				this.buttonTan.Enabled			=	bOn;
				this.buttonSin.Enabled			=	bOn;
				this.radioButtonDEG.Enabled		=	bOn;
				this.radioButtonRAD.Enabled		=	bOn;
				break;

			case eModule.eFactorial:
				this.buttonOpFactorial.Enabled	=	bOn;
				break;

			case eModule.ePowerFunctions:
				this.buttonCalcPower.Enabled	=	bOn;
				this.buttonCalcRecipro.Enabled	=	bOn;
				this.buttonCalcRoot.Enabled		=	bOn;
				this.buttonCalcSqare.Enabled	=	bOn;
				break;

			case eModule.eNumbers:
				this.button0.Enabled			=	bOn;
				this.button1.Enabled			=	bOn;
				this.button2.Enabled			=	bOn;
				this.button3.Enabled			=	bOn;
				this.button4.Enabled			=	bOn;
				this.button5.Enabled			=	bOn;
				this.button6.Enabled			=	bOn;
				this.button7.Enabled			=	bOn;
				this.button8.Enabled			=	bOn;
				this.button9.Enabled			=	bOn;
				this.buttonDot.Enabled			=	bOn;
				this.buttonC.Enabled			=	bOn;
				break;

			case eModule.eSimpleOperations:
				this.buttonAdd.Enabled			=	bOn;
				this.buttonSub.Enabled			=	bOn;
				this.buttonDiv.Enabled			=	bOn;
				this.buttonMultipl.Enabled		=	bOn;
				this.buttonNeg.Enabled			=	bOn;
				this.buttonEqual.Enabled		=	bOn;
				break;
			case eModule.eHighSec:
				this.buttonOpBinomial.Enabled	=	bOn;
				break;
			}
		}

		/// <summary>
		/// Locks every group and swaps On and Off but leaves TaskList and memory as they are. The
		/// next switch-on rebuilds the list through Reset, while the memory value carries over.
		/// </summary>
		private void disable()
		{
			setModule(eModule.eNumbers,			false);
			setModule(eModule.eSimpleOperations,false);
			setModule(eModule.eMemory,			false);
			setModule(eModule.eAngle,			false);
			setModule(eModule.ePowerFunctions,	false);
			setModule(eModule.eHighSec,			false);
			setModule(eModule.eFactorial,		false);


			this.buttonOff.Enabled = false;
			this.buttonOn.Enabled = true;
			this.textBoxDisplay.Text = "0";
			this.textBoxMsg.Text = "";
		}
		
		
		
		/// <summary>
		/// License 1 must pass before anything is enabled; licenses 2 to 5 each unlock an optional
		/// group.
		/// </summary>
		private void buttonOn_Click(object sender, System.EventArgs e)
		{
			int str_Ticks;

			if ((Wupi.CheckLicense(1)))
			{	
				str_Ticks = 0;
				//Query for Ticks with Option:Ticks
				str_Ticks = Wupi.QueryInfo(1,WupiEngine.QueryInfoOption.UnitCounter);
				// A negative tick count aborts switch-on without enabling anything. Zero ticks
				// passes the license check but leaves the calculator off.
				if (str_Ticks < 0)
				{
					setMessage("No start possible without counter! Aborting.");
				}
				else
				{
					// Reset gives a fresh list holding 0; memory keeps any value from an earlier
					// session.
					Reset();
					setMessage("Successfully checking license");

					if (str_Ticks < 1)
					{
						//Set calculator as if "switched off"
						disable();
						labelTicks.Text = "Ticks = 0";
					}
					else
					{
						buttonOff.Enabled = true;
						buttonOn.Enabled = false;

						setModule(eModule.eNumbers, true);
						setModule(eModule.eSimpleOperations, true);

						// Each optional group depends on its own license; license 5 unlocks both
						// factorial and binomial.
						if (Wupi.CheckLicense(2))
							setModule(eModule.eMemory, true);
						if (Wupi.CheckLicense(3))
							setModule(eModule.eAngle,true);
						if (Wupi.CheckLicense(4))
							setModule(eModule.ePowerFunctions,true);
						if (Wupi.CheckLicense(5))
						{
							setModule(eModule.eFactorial,true);
							setModule(eModule.eHighSec,true);
						}
						// Here SetTicks only shows the count, which is known to be at least 1.
						SetTicks();
					}
				}
			}
			else
			{
				// Local names for the negative codes matched against Wupi.GetLastError after the
				// failed check.
				const int	ERROR_NO_DEFAULT_LICENCE	= -2;
				const int	ERROR_LICENCE_NOT_ALLOCATED = -3;
				const int	ERROR_LICENCE_NOT_FOUND		= -4;
				const int	ERROR_INFO_NOT_AVAILABLE	= -7;
				const int	ERROR_INVALID_PARAMETER		= -5;
				const int	ERROR_NOT_ENOUGH_UNITS		= -6;
				const int	ERROR_NOT_IMPLEMENTED		= -8;
				
				string error;

				switch (Wupi.GetLastError())
				{
				case ERROR_NO_DEFAULT_LICENCE:
					error = "No default license defined. ";
					break;
					
				case ERROR_LICENCE_NOT_ALLOCATED:	
					error = "License not allocated. ";
					break;
					
				case ERROR_LICENCE_NOT_FOUND: 		
					error = "License not found. ";
					break;
					
				case ERROR_INFO_NOT_AVAILABLE:		
					error = "Info not available. ";
					break;

				case ERROR_INVALID_PARAMETER:		
					error = "Invalid parameter";
					break;

				case ERROR_NOT_ENOUGH_UNITS:		
					error = "Not enough units. ";
					break;
					
				case ERROR_NOT_IMPLEMENTED:	
					error = "Not implemented yet. ";
					break;					
					
				// An unknown code leaves the text empty, so only the timestamp and ": " are
				// logged.
				default:		error = "";
					break;										
				}
				setMessage(error);
			}
		}
		


		private void buttonOff_Click(object sender, System.EventArgs e)
		{
			// Off only locks the buttons; the next On checks the license again.
			disable();
		}
	}
}
