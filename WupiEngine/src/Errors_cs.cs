/*
 * Defines integer result codes, where zero means success and each failure is a distinct negative
 * value. It also defines an exception that carries one of those codes together with the license it
 * concerns.
 */
namespace WupiEngine
{
	using System;

	//*************************************************************************
	//
	// Errors
	//
	//*************************************************************************
	public class Errors
	{
		public const int NoError = (0);
		public const int NoDefaultLicense = (-1);
		public const int InvalidLicenseList = (-2);
		public const int LicenseNotAllocated = (-3);
		public const int LicenseNotFound = (-4);
		public const int InvalidParameter = (-5);
		public const int NotEnoughUnits = (-6);
		public const int InfoNotAvailable = (-7);
		public const int NotImplementedYet = (-8);

		/// <summary>
		/// The private constructor keeps the class from being instantiated, so it only holds
		/// constants.
		/// </summary>
		private Errors()
		{
		}
	} // Errors

	//*************************************************************************
	//
	// WupiException
	//
	//*************************************************************************
	public class WupiException : System.Exception
	{
		protected License _Lic = null;
		protected int _ErrorCode = Errors.NoError;

		public License Lic
		{
			get
			{
				return _Lic;
			}
		}

		public int ErrorCode
		{
			get
			{
				return _ErrorCode;
			}
		}

		/// <summary>
		/// License and code are stored as given, so a null license stays null; the message goes to
		/// the base exception.
		/// </summary>
		public WupiException( License Lic, int ErrorCode, string Message ) :
			base( Message )
		{
			_Lic = Lic;
			_ErrorCode = ErrorCode;
		}
	} // WupiException

} // WupiEngine
