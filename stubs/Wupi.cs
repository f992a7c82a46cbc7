/*
 * Stand-in for the gateway to the licence runtime, a licence server with its key device that
 * can't be had here. It always refuses: no licence passes, no units are charged, no information
 * is given, and after each refusal GetLastError gives Errors.LicenseNotFound.
 */
namespace WupiEngine
{
	//*************************************************************************
	//
	// Wupi
	//
	//*************************************************************************
	public class Wupi
	{
		private static int _LastError = Errors.NoError;

		public static bool CheckLicense( int LicenseIndex )
		{
			_LastError = Errors.LicenseNotFound;
			return ( false );
		}

		/// <summary>
		/// Gives the error code, which is negative, in place of the queried value.
		/// </summary>
		public static int QueryInfo( int LicenseIndex, QueryInfoOption Option )
		{
			_LastError = Errors.LicenseNotFound;
			return ( _LastError );
		}

		public static bool DecreaseUnitCounter( int LicenseIndex, int Units )
		{
			_LastError = Errors.LicenseNotFound;
			return ( false );
		}

		public static int GetLastError()
		{
			return ( _LastError );
		}
	} // Wupi

} // WupiEngine
