using System;
using System.Runtime.Serialization;

namespace SOLVETRA.Math {

	/// <summary>
	/// A decimal numerator over an int denominator. A zero denominator is allowed, and Result then
	/// reports DenominatorIsZeroResult instead of dividing.
	/// </summary>
	[Serializable]
	public class Ratio : IComparable, IFormattable {

		#region Enum for Indeterminates

		/// <summary>
		/// These values become the numerator of an x/0 ratio. The sign gives the direction of
		/// infinity, and 0 over 0 marks NaN.
		/// </summary>
		private enum Indeterminates { NaN = 0, PositiveInfinity = 1, NegativeInfinity = -1 }

		#endregion

		#region Fields

		private decimal numerator;
		private int denominator;
		/// <summary>
		/// This is what Result returns when the denominator is zero. Every public constructor sets
		/// it to -1 unless a value is given.
		/// </summary>
		private decimal denominatorIsZeroResult;

		#endregion

		#region Constructor, Destructor

		public Ratio() {
			numerator = 0;
			denominator = 1;
			denominatorIsZeroResult = -1;
		}

		public Ratio(decimal numerator) {
			this.numerator = numerator;
			denominator = 1;
			denominatorIsZeroResult = -1;
		}


		public Ratio(int numerator, int denominator) {
			this.numerator = numerator;
			this.denominator = denominator;
			denominatorIsZeroResult = -1;
		}

		public Ratio(decimal numerator, int denominator) {
			this.numerator = numerator;
			this.denominator = denominator;
			denominatorIsZeroResult = -1;
		}

		public Ratio(decimal numerator, int denominator, decimal denominatorIsZeroResult) {
			this.numerator = numerator;
			this.denominator = denominator;
			this.denominatorIsZeroResult = denominatorIsZeroResult;
		}

		public Ratio(string fraction) {

			// Text without '/' gives 0/1. Parts after the second '/' are ignored, so "3/4/5" reads
			// as 3/4.
			string[] tmp = fraction.Split(new char[] { '/' });

			if ( tmp.Length < 2 ) {
				numerator = 0;
				denominator = 1;
			}
			else {
				// The numerator is parsed as a decimal with
				// SOLVETRA.Globalization.CultureInfoEnglish. The denominator is parsed as an int.
				numerator = String.ToDecimal(tmp[0], SOLVETRA.Globalization.CultureInfoEnglish);
				denominator = String.ToInt32(tmp[1]);
			}

			denominatorIsZeroResult = -1;

		}

		protected Ratio(SerializationInfo info, StreamingContext context) {
			numerator = info.GetDecimal("numerator");
			denominator = info.GetInt32("denominator");
		}

		#endregion

		#region Private constructors

		/// <summary>
		/// Builds the static indeterminates, such as PositiveInfinity as 1/0.
		/// </summary>
		private Ratio(Indeterminates type) {
			numerator = (int)type;
			denominator = 0;
		}

		#endregion

		#region Properties

		public decimal Numerator {
			get { return numerator; }
			set { numerator = value; }
		}

		public int Denominator {
			get { return denominator; }
			set { denominator = value; }
		}

		/// <summary>
		/// Returns the numeric result of the underlying fraction
		/// </summary>
		public decimal Result
		{
			get
			{
				// Dividing is guarded here, so a zero denominator never throws. For example, 3/4
				// gives 0.75, and 3/0 gives DenominatorIsZeroResult.
				if (denominator != 0)
				{
					if (denominator > 0)
					{
						return numerator / denominator;
					}
					else
					{
						return numerator / denominator;
					}
				}
				else
				{
					return denominatorIsZeroResult;
				}
			}
		}

		public decimal DenominatorIsZeroResult
		{
			get{
				return denominatorIsZeroResult;
			}
			set{
				denominatorIsZeroResult = value;
			}
		}
		#endregion

		#region Public static/non-static methods

		/// <summary>
		/// Convert an integer to a Ratio
		/// </summary>
		public static implicit operator Ratio(int value) {
			return new Ratio((decimal)value);
		}
		
		/// <summary>
		/// Converts a string to a Ratio
		/// </summary>
		public static implicit operator Ratio(string value) {
			return new Ratio(value);
		}

		/// <summary>
		/// Converts a string to a Ratio
		/// </summary>
		public static Ratio ToRatio(string inValue) {

			Ratio r;

			string[] tmp = inValue.Split(new char[] { '/' });

			if ( tmp.Length < 2 ) {
				r = new Ratio(0, 1);
			}
			else {
				int num = String.ToInt32(tmp[0]);
				int den = String.ToInt32(tmp[1]);

				r = new Ratio(num, den);
			}

			return r;

		}

		/// <summary>
		/// Negation Operator; the operand (e.g. PositiveInfinity) stays as it is.
		/// </summary>
		public static Ratio operator-(Ratio left) {
			return new Ratio(-left.numerator, left.denominator, left.denominatorIsZeroResult);
		}

		/// <summary>
		/// Addition Operator
		/// </summary>
		public static Ratio operator+(Ratio left, Ratio right) {
			return Add(left, right);
		}

		/// <summary>
		/// Subtraction Operator
		/// </summary>
		public static Ratio operator-(Ratio left, Ratio right) {
			return Add(left, -right);
		}

		public int CompareTo(object obj) {
		
			// A null argument ranks below every Ratio.
			if ( obj == null )
				return 1;
			else if ( obj is Ratio ) {
				return CompareTo((Ratio)obj);
			} else if ( obj is int ) {
				decimal tmp = (decimal)(int)obj;
				if ( Result > tmp )
					return 1;
				else if ( Result < tmp )
					return -1;
				else return 0;
			} else if ( obj is long ) {
				decimal tmp = (decimal)(long)obj;
				if ( Result > tmp )
					return 1;
				else if ( Result < tmp )
					return -1;
				else return 0;
			} else if ( obj is float ) {
				// Floating values count as equal within 0.0001 either way, so 0.75 against 0.75004
				// gives 0. Casting a NaN or an out-of-range double to decimal throws
				// OverflowException.
				decimal tmpf = (decimal)((float)obj);
				decimal restf = Result - tmpf;
				if ( restf > -0.0001m && restf < 0.0001m )
					return 0;
				else if ( Result < tmpf )
					return -1;
				else return 1;
			} else if ( obj is double ) {
				decimal tmpd = (decimal)((double)obj);
				decimal restd = Result - tmpd;
				if ( restd > -0.0001m && restd < 0.0001m )
					return 0;
				else if ( Result < tmpd )
					return -1;
				else return 1;
			} else if ( obj is decimal ) {
				decimal tmpdc = (decimal)obj;
				decimal restdc = Result - tmpdc;
				if ( restdc > -0.0001m && restdc < 0.0001m )
					return 0;
				else if ( Result < tmpdc )
					return -1;
				else return 1;
			} else if ( obj is string ) {
				// This goes through the implicit operator, so it uses the string constructor's
				// parsing.
				Ratio tmp = (Ratio)((string)obj);
				return CompareTo(tmp);
			} else throw new ArgumentException("Not comparable to Ratio", "obj");

		}

		/// <summary>
		/// A null right argument throws NullReferenceException. Equal denominators that are not
		/// negative compare numerators directly, and this also covers two x/0 values.
		/// </summary>
		public int CompareTo(Ratio right)
		{
			int result=0;

			// check denominators first, and compare if they are equal
			if (this.denominator == right.denominator && this.denominator >= 0)
			{
				if (this.numerator < right.numerator)
				{
					result = -1;
				}
				else if (this.numerator > right.numerator)
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
			}
				// if one denominator is 0 then the ratio could be any one of the four possibilities:
				// x/0, -x/0
				// in either case x/0 will be greater than any other fraction (except x0, this scenario is
				// dealt with first as part of the initial comparison of denominators)
			else if (this.denominator == 0 || right.denominator == 0)
			{
				// When exactly one side is x/0, it ranks above every finite ratio if x >= 0, so
				// 0/0 ranks above them too. If x is negative, it ranks below.
				if (this.denominator == 0)
				{
					// ? / 0 is only less than if the numerator is negative (-?/0)
					if (this.numerator < 0)
					{
						result = -1;
					}
					else if (this.numerator >= 0)
					{
						result = 1;
					}
				}
				else if (right.denominator == 0)
				{
					//0/? only greater than another fraction if the numerator of the comparable is negative
					if (right.numerator < 0)
					{
						result = 1;
					}
					else if (right.numerator >= 0)
					{
						result = -1;
					}
				}
			}
			else
			{
				if (this.Result < right.Result)
				{
					result = -1;
				}
				else if (this.Result > right.Result)
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
			}
			return result;
		}

		#endregion

		#region IFormattable

		string IFormattable.ToString(string format, IFormatProvider formatProvider) {
			// The same format applies to both parts, with no spaces: "3/4". ToString() gives "3 /
			// 4" instead.
			return(numerator.ToString(format, formatProvider) + "/" + denominator.ToString(format, formatProvider));
		}

		#endregion

		#region Basic overrides

		public override string ToString() {
			return(string.Format("{0} / {1}", numerator, denominator));
		}

		#endregion

		#region Private methods

		private static Ratio Add(Ratio left, Ratio right) {
			decimal num = left.numerator * right.denominator + right.numerator * left.denominator;
			int den = left.denominator * right.denominator;
			return(new Ratio(num,den));

		}
		#endregion

		#region Static fields
		/// <summary>
		/// Not a Number
		/// </summary>
		public static readonly Ratio NaN = new Ratio(Indeterminates.NaN);
	
		/// <summary>
		/// Positive Infinity
		/// </summary>
		public static readonly Ratio PositiveInfinity = new Ratio(Indeterminates.PositiveInfinity);

		/// <summary>
		/// Negative Infinity
		/// </summary>
		public static readonly Ratio NegativeInfinity = new Ratio(Indeterminates.NegativeInfinity);

		/// <summary>
		/// Zero
		/// </summary>
		public static readonly Ratio Zero = new Ratio(0,1);

		#endregion

	}

}
