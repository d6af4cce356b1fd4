/*
 * Checks each device call by its return code, expecting zero, and, where a value can be read back,
 * by writing it with the set call and comparing what the matching get call returns. Values that
 * come from the hardware side rather than from a setter, such as battery level, pressed keys and
 * card detection, are fed in through environment variables before the call.
 */
using Bt;
using Bt.SysLib;
using System.Runtime.InteropServices;
using Xunit;

//Tests of each part of Device, on the stand-in of btSysLib.dll
public class DeviceTests
{
	//The stand-in reads its sensors with the native getenv
	[DllImport("libc")]
	private static extern int setenv(string name, string value, int overwrite);

	[Fact]
	public void MainBatteryLevel()
	{
		uint level = 0;
		// Overwrite flag 1 replaces any value left by an earlier test, since the environment is
		// shared by the whole process.
		setenv("BT_BATTERY_LEVEL", "73", 1);
		Assert.Equal(0, Device.btGetMainBatteryLevel(ref level));
		Assert.Equal(73u, level);
	}

	[Fact]
	public void Buzzer()
	{
		// Uses the upper or lower end of each documented range, so the call is checked at its
		// limits.
		LibDef.BT_BUZZER_PARAM param = new LibDef.BT_BUZZER_PARAM { dwOn = 5000, dwOff = 0, dwCount = 100, bTone = 16, bVolume = 1 };
		Assert.Equal(0, Device.btBuzzer(1, param));
	}

	[Fact]
	public void Vibrator()
	{
		LibDef.BT_VIBRATOR_PARAM param = new LibDef.BT_VIBRATOR_PARAM { dwOn = 5000, dwOff = 0, dwCount = 100 };
		Assert.Equal(0, Device.btVibrator(1, param));
	}

	[Fact]
	public void LED()
	{
		LibDef.BT_LED_PARAM param = new LibDef.BT_LED_PARAM { dwOn = 5000, dwOff = 0, dwCount = 100, bColor = 3 };
		Assert.Equal(0, Device.btLED(1, param));
	}

	[Fact]
	public void LCDRotation()
	{
		uint angle = 0;
		Assert.Equal(0, Device.btSetLCDRotation(270));
		Assert.Equal(0, Device.btGetLCDRotation(ref angle));
		Assert.Equal(270u, angle);
	}

	[Fact]
	public void LCDBacklight()
	{
		uint mode = 0;
		// param is zero before the getter, so the tuple check on dwNormal, dwStandby and dwTimeout
		// only passes if all three are filled in.
		LibDef.BT_LCD_BACKLIGHT param = new LibDef.BT_LCD_BACKLIGHT();
		Assert.Equal(0, Device.btSetLCDBacklight(2, new LibDef.BT_LCD_BACKLIGHT { dwNormal = 4, dwStandby = 1, dwTimeout = 60 }));
		Assert.Equal(0, Device.btGetLCDBacklight(ref mode, ref param));
		Assert.Equal(2u, mode);
		Assert.Equal((4u, 1u, 60u), (param.dwNormal, param.dwStandby, param.dwTimeout));
	}

	[Fact]
	public void TouchpanelEnable()
	{
		// Starts at 1, not the expected 0, so the assertion fails if the getter leaves the
		// variable untouched.
		int enable = 1;
		Assert.Equal(0, Device.btSetTouchpanelEnable(0));
		Assert.Equal(0, Device.btGetTouchpanelEnable(ref enable));
		Assert.Equal(0, enable);
	}

	[Fact]
	public void TouchpanelSound()
	{
		LibDef.BT_TOUCH_SOUND param = new LibDef.BT_TOUCH_SOUND();
		Assert.Equal(0, Device.btSetTouchpanelSound(new LibDef.BT_TOUCH_SOUND { dwOn = 40, bTone = 9, bVolume = 2 }));
		Assert.Equal(0, Device.btGetTouchpanelSound(ref param));
		Assert.Equal((40u, (byte)9, (byte)2), (param.dwOn, param.bTone, param.bVolume));
	}

	[Fact]
	public void KeyEnable()
	{
		uint key = 0;
		Assert.Equal(0, Device.btSetKeyEnable(0x35));
		Assert.Equal(0, Device.btGetKeyEnable(ref key));
		Assert.Equal(0x35u, key);
	}

	[Fact]
	public void KeySound()
	{
		LibDef.BT_TOUCH_SOUND param = new LibDef.BT_TOUCH_SOUND();
		Assert.Equal(0, Device.btSetKeySound(new LibDef.BT_TOUCH_SOUND { dwOn = 25, bTone = 3, bVolume = 1 }));
		Assert.Equal(0, Device.btGetKeySound(ref param));
		Assert.Equal((25u, (byte)3, (byte)1), (param.dwOn, param.bTone, param.bVolume));
	}

	[Fact]
	public void KeyBacklight()
	{
		uint mode = 0;
		Assert.Equal(0, Device.btSetKeyBacklight(2));
		Assert.Equal(0, Device.btGetKeyBacklight(ref mode));
		Assert.Equal(2u, mode);
	}

	[Fact]
	public void KeyAssign()
	{
		uint vkey = 0;
		Assert.Equal(0, Device.btSetKeyAssign(7, 0x71));
		Assert.Equal(0, Device.btGetKeyAssign(7, ref vkey));
		Assert.Equal(0x71u, vkey);
	}

	[Fact]
	public void KeySense()
	{
		uint nowkey = 0;
		// Pressed keys 0x0C (binary 1100) checked against mask 0x06 (0110) should report only
		// their common bit 0x04 (0100).
		setenv("BT_KEYS_PRESSED", "0x0C", 1);
		Assert.Equal(0, Device.btKeySense(0x06, ref nowkey));
		Assert.Equal(0x04u, nowkey);
	}

	[Fact]
	public void SDCardEnable()
	{
		int enable = 1;
		Assert.Equal(0, Device.btSetSDCardEnable(0));
		Assert.Equal(0, Device.btGetSDCardEnable(ref enable));
		Assert.Equal(0, enable);
	}

	[Fact]
	public void SDCardDetect()
	{
		int detect = 0;
		// Sets detection to 1 while detect starts at 0, so a getter that writes nothing fails.
		setenv("BT_SDCARD_DETECT", "1", 1);
		Assert.Equal(0, Device.btGetSDCardDetect(ref detect));
		Assert.Equal(1, detect);
	}
}
