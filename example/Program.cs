/*
 * Runs each device call once in a fixed order, from battery through buzzer, vibrator, LED, LCD,
 * touchpanel, keys and SD card, and prints each return code beside any value the call reports.
 * Most settings are written with a set call and then read back with the matching get call, so the
 * printed pair shows whether the setting held. Two shared locals receive the ref results of every
 * getter, so each printed value belongs only to the call on the same line.
 */
using Bt;
using Bt.SysLib;
using System;

//Calls every method of Device once and prints what it returns
class Program
{
	static void Main()
	{
		// Reused by every getter that reports an unsigned value; C# evaluates the WriteLine
		// arguments left to right, so the Device call finishes before u is read and the line
		// prints the value just written.
		uint u = 0;
		int i = 0;

		//Battery
		Console.WriteLine("btGetMainBatteryLevel: {0} level={1}", Device.btGetMainBatteryLevel(ref u), u);

		//Buzzer, vibrator, LED
		LibDef.BT_BUZZER_PARAM buzzer = new LibDef.BT_BUZZER_PARAM { dwOn = 200, dwOff = 100, dwCount = 2, bTone = 8, bVolume = 3 };
		Console.WriteLine("btBuzzer: {0}", Device.btBuzzer(1, buzzer));
		LibDef.BT_VIBRATOR_PARAM vibrator = new LibDef.BT_VIBRATOR_PARAM { dwOn = 300, dwOff = 150, dwCount = 3 };
		Console.WriteLine("btVibrator: {0}", Device.btVibrator(1, vibrator));
		LibDef.BT_LED_PARAM led = new LibDef.BT_LED_PARAM { dwOn = 400, dwOff = 200, dwCount = 4, bColor = 2 };
		Console.WriteLine("btLED: {0}", Device.btLED(1, led));

		//LCD
		Console.WriteLine("btSetLCDRotation: {0}", Device.btSetLCDRotation(90));
		Console.WriteLine("btGetLCDRotation: {0} angle={1}", Device.btGetLCDRotation(ref u), u);
		LibDef.BT_LCD_BACKLIGHT backlight = new LibDef.BT_LCD_BACKLIGHT { dwNormal = 5, dwStandby = 1, dwTimeout = 30 };
		Console.WriteLine("btSetLCDBacklight: {0}", Device.btSetLCDBacklight(2, backlight));
		// Reset to zeros so the values printed next come from btGetLCDBacklight, not from the
		// struct passed to the setter.
		backlight = new LibDef.BT_LCD_BACKLIGHT();
		Console.WriteLine("btGetLCDBacklight: {0} mode={1} normal={2} standby={3} timeout={4}", Device.btGetLCDBacklight(ref u, ref backlight), u, backlight.dwNormal, backlight.dwStandby, backlight.dwTimeout);

		//Touchpanel
		Console.WriteLine("btSetTouchpanelEnable: {0}", Device.btSetTouchpanelEnable(0));
		Console.WriteLine("btGetTouchpanelEnable: {0} enable={1}", Device.btGetTouchpanelEnable(ref i), i);
		LibDef.BT_TOUCH_SOUND sound = new LibDef.BT_TOUCH_SOUND { dwOn = 50, bTone = 12, bVolume = 2 };
		Console.WriteLine("btSetTouchpanelSound: {0}", Device.btSetTouchpanelSound(sound));
		sound = new LibDef.BT_TOUCH_SOUND();
		Console.WriteLine("btGetTouchpanelSound: {0} on={1} tone={2} volume={3}", Device.btGetTouchpanelSound(ref sound), sound.dwOn, sound.bTone, sound.bVolume);

		//Keys
		Console.WriteLine("btSetKeyEnable: {0}", Device.btSetKeyEnable(0x0F));
		// Prints the mask in hex, so the 0x0F written above shows as F if it was kept.
		Console.WriteLine("btGetKeyEnable: {0} key=0x{1:X}", Device.btGetKeyEnable(ref u), u);
		sound = new LibDef.BT_TOUCH_SOUND { dwOn = 30, bTone = 4, bVolume = 1 };
		Console.WriteLine("btSetKeySound: {0}", Device.btSetKeySound(sound));
		sound = new LibDef.BT_TOUCH_SOUND();
		Console.WriteLine("btGetKeySound: {0} on={1} tone={2} volume={3}", Device.btGetKeySound(ref sound), sound.dwOn, sound.bTone, sound.bVolume);
		Console.WriteLine("btSetKeyBacklight: {0}", Device.btSetKeyBacklight(1));
		Console.WriteLine("btGetKeyBacklight: {0} mode={1}", Device.btGetKeyBacklight(ref u), u);
		Console.WriteLine("btSetKeyAssign: {0}", Device.btSetKeyAssign(3, 0x70));
		Console.WriteLine("btGetKeyAssign: {0} vkey=0x{1:X}", Device.btGetKeyAssign(3, ref u), u);
		Console.WriteLine("btKeySense: {0} nowkey=0x{1:X}", Device.btKeySense(0x0F, ref u), u);

		//SD card
		Console.WriteLine("btSetSDCardEnable: {0}", Device.btSetSDCardEnable(0));
		Console.WriteLine("btGetSDCardEnable: {0} enable={1}", Device.btGetSDCardEnable(ref i), i);
		Console.WriteLine("btGetSDCardDetect: {0} detect={1}", Device.btGetSDCardDetect(ref i), i);
	}
}
