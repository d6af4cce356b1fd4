namespace Bt
{
//Terminal Library Definitions
	public class LibDef
	{
		//Buzzer parameter
		public struct BT_BUZZER_PARAM
		{
			/// <summary>
			/// No StructLayout is given, so fields marshal in declaration order with 4-byte
			/// alignment: 12 + 2 bytes, padded to 16. Reordering fields changes what the native
			/// side reads.
			/// </summary>
			public uint dwOn;		//Sounding time(ms) 1-5000
			public uint dwOff;		//Pause time(ms) 0-5000
			public uint dwCount;	//Repeat count 0-100
			public byte bTone;		//Tone 1(low)-16(high)
			public byte bVolume;	//Volume 1-3
		}

		//Vibrator parameter
		public struct BT_VIBRATOR_PARAM
		{
			public uint dwOn;		//Vibrating time(ms) 1-5000
			public uint dwOff;		//Pause time(ms) 0-5000
			public uint dwCount;	//Repeat count 0-100
		}

		//LED parameter
		public struct BT_LED_PARAM
		{
			public uint dwOn;		//Lighting time(ms) 1-5000
			public uint dwOff;		//Pause time(ms) 0-5000
			public uint dwCount;	//Repeat count 0-100
			public byte bColor;		//Colour
		}

		//LCD backlight parameter
		public struct BT_LCD_BACKLIGHT
		{
			public uint dwNormal;	//Brightness in use
			public uint dwStandby;	//Brightness in standby
			public uint dwTimeout;	//Time before standby(s)
		}

		//Touchpanel and key sound parameter
		public struct BT_TOUCH_SOUND
		{
			/// <summary>
			/// Marshalled size is 8: one uint plus two bytes, padded to 4.
			/// </summary>
			public uint dwOn;		//Sounding time(ms)
			public byte bTone;		//Tone 1(low)-16(high)
			public byte bVolume;	//Volume 1-3
		}
	}
}
