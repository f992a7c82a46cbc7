/*
 * Lists the protection systems a license may use as distinct single-bit values, and the kinds of
 * license detail that can be queried.
 */
namespace WupiEngine
{
	public enum LicenseType
	{
		None = 0,
		WibuKey = (0x0100),
		CodeMeter = (0x0200),
		CodeMeterAct = (0x0400)
	} // LicenseType


	public enum QueryInfoOption
	{
		UnitCounter = 0,
		ExpirationTime = 1,
		ActivationTime = 2,
		FeatureMap = 3,
		BoxMask = 4,
		BoxSerial = 5,
		FirmCode = 6,
		ProductCode = 7,
		UsagePeriod = 8,
		CopyProtectionSystem = 9
	} // QueryInfoOption

} // WupiEngine
