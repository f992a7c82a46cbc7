/*
 * Describes a license by vendor, product and feature codes, a packed minimum driver version and
 * the protection system in use, plus an attribute that marks code for protection. Clone reuses the
 * copy constructor, and the readable version, system name and text are all derived from the stored
 * fields.
 */
namespace WupiEngine
{
	using System;

	//*************************************************************************
	//
	// WupiLicenseAttribute
	//
	//*************************************************************************
	public class WupiLicenseAttribute : System.Attribute
	{
		public bool Encryption = true;
		public bool AutomaticDecryption = true;
		/// <summary>
		/// Stays -1 unless the int constructor sets it.
		/// </summary>
		public int LicenseListIndex = -1;

		public WupiLicenseAttribute()
		{
		}

		public WupiLicenseAttribute( bool Encryption )
		{
			this.Encryption = Encryption;
		}

		public WupiLicenseAttribute( bool Encryption, bool AutomaticDecryption )
		{
			this.Encryption = Encryption;
			this.AutomaticDecryption = AutomaticDecryption;
		}

		public WupiLicenseAttribute( int LicenseListIndex )
		{
			this.LicenseListIndex = LicenseListIndex;
		}
	} // WupiLicenseAttribute

	//*************************************************************************
	//
	// License
	//
	//*************************************************************************
	public class License
	{
		public uint FirmCode;
		public uint ProductCode;
		public uint FeatureCode;
		/// <summary>
		/// Major version sits in the upper 16 bits and minor in the lower 16.
		/// </summary>
		public uint MinimumDriverVersion;

		public Version MinDriverVersion
		{
			get
			{
				// For example, 0x00050014 splits into 0x0005 and 0x0014, giving version 5.20.
				return ( new Version(
					(int)(MinimumDriverVersion >> 16),
					(int)(MinimumDriverVersion & 0xFFFF) ) );
			}
		}


		public string CpsName
		{
			get
			{
				// Any other value, including None, falls through to "unknown".
				switch ( UsedCopyProtectionSystem )
				{
					case LicenseType.CodeMeter:
						return ( "CodeMeter" );
					
					case LicenseType.CodeMeterAct:
						return ( "CodeMeterAct" );
					
					case LicenseType.WibuKey:
						return ( "WibuKey" );
				} // switch
				
				return ( "unknown" );
			}
		}
		/// <summary>
		/// Defaults to CodeMeter when the parameterless constructor is used.
		/// </summary>
		public LicenseType UsedCopyProtectionSystem = LicenseType.CodeMeter;

		public License()
		{
		}

		
		public License( LicenseType LicType, uint FirmCode, uint ProductCode, uint FeatureCode, uint MinimumDriverVersion )
		{
			this.UsedCopyProtectionSystem = LicType;
			this.FirmCode = FirmCode;
			this.ProductCode = ProductCode;
			this.FeatureCode = FeatureCode;
			this.MinimumDriverVersion = MinimumDriverVersion;
		}
		

		/// <summary>
		/// Copies each field in turn; a null argument throws NullReferenceException at the first
		/// read.
		/// </summary>
		public License( License Lic )
		{
			this.UsedCopyProtectionSystem = Lic.UsedCopyProtectionSystem;
			this.FirmCode = Lic.FirmCode;
			this.ProductCode = Lic.ProductCode;
			this.FeatureCode = Lic.FeatureCode;
			this.MinimumDriverVersion = Lic.MinimumDriverVersion;
		}

		public License Clone()
		{
			return new License( this );
		}

		public override string ToString()
		{
			string s = System.String.Format( 
				"\n{0} {1}:{2}", CpsName, FirmCode, ProductCode );
			
			// A zero feature code is left out; otherwise it appears in decimal and lowercase hex,
			// so 255 adds " FeatureCode 255 (0xff)".
			if ( FeatureCode != 0 )
			{
				s += ( " FeatureCode " + FeatureCode.ToString() + " (0x" + FeatureCode.ToString( "x" ) + ")" );
			}
			return ( s );
		}
	} // License

} // WupiEngine
