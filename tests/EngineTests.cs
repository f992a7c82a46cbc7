/*
 * The WupiEngine licence types as the calculator's callers use them.
 */
using System;
using Xunit;

using WupiEngine;

namespace WupiCalculator.Tests
{
	public class EngineTests
	{
		[Fact]
		public void LicenseDescribesItselfAndClones()
		{
			// The last argument 0x00050014 splits into 0x0005 and 0x0014, giving driver version
			// 5.20.
			License lic = new License(LicenseType.WibuKey, 10, 20, 255, 0x00050014);
			Assert.Equal("\nWibuKey 10:20 FeatureCode 255 (0xff)", lic.ToString());
			Assert.Equal(new Version(5, 20), lic.MinDriverVersion);

			// Clone is deep enough that changing the copy's FeatureCode leaves the original's 255,
			// and a zero FeatureCode is omitted from the text.
			License copy = lic.Clone();
			copy.FeatureCode = 0;
			copy.UsedCopyProtectionSystem = LicenseType.CodeMeterAct;
			Assert.Equal("\nCodeMeterAct 10:20", copy.ToString());
			Assert.Equal(255u, lic.FeatureCode);
			// A default License reports CodeMeter, while LicenseType.None reports unknown.
			Assert.Equal("CodeMeter", new License().CpsName);
			Assert.Equal("unknown", new License(LicenseType.None, 1, 2, 0, 0).CpsName);
		}

		[Fact]
		public void WupiExceptionCarriesLicenseAndCode()
		{
			License lic = new License();
			WupiException exc = new WupiException(lic, Errors.NotEnoughUnits, "Not enough units.");
			Assert.Same(lic, exc.Lic);
			// NotEnoughUnits is −6.
			Assert.Equal(-6, exc.ErrorCode);
			Assert.Equal("Not enough units.", exc.Message);
		}
	}
}
