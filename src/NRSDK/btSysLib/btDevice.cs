/*
 * Exposes static wrappers over native entry points in btSysLib.dll for the battery, buzzer,
 * vibrator, LED, LCD rotation and backlight, touch panel, keys and SD card. Wrappers for scalar
 * values call straight through, passing ref arguments so the native side writes into the caller's
 * variable. Wrappers for LibDef structures copy them into a CoTaskMem buffer, pass its pointer,
 * and free it afterwards. Getters copy the buffer back only when the native result is 0. The class
 * holds no state, so calls need no particular order, and every wrapper returns the native int
 * unchanged.
 */
using System;
using System.Runtime.InteropServices;


namespace Bt.SysLib
{
//SysLib Device Control Class
	public class Device
	{
		//Native Functions(DLL)
		//------------------------------------
		//Battery
		[DllImport("btSysLib.dll", EntryPoint = "btGetMainBatteryLevel", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btGetMainBatteryLevel(ref uint level);

		//Buzzer
		[DllImport("btSysLib.dll", EntryPoint = "btBuzzer", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btBuzzer(int on, IntPtr param);

		//Vibrator
		[DllImport("btSysLib.dll", EntryPoint = "btVibrator", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btVibrator(int on, IntPtr param);

		//LED
		[DllImport("btSysLib.dll", EntryPoint = "btLED", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btLED(int on, IntPtr param);

		//LCD rotation
		[DllImport("btSysLib.dll", EntryPoint = "btSetLCDRotation", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btSetLCDRotation(uint angle);
		/// <summary>
		/// The ref parameter marshals as a pointer to the caller's variable, which the native
		/// function writes in place.
		/// </summary>
		[DllImport("btSysLib.dll", EntryPoint = "btGetLCDRotation", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btGetLCDRotation(ref uint angle);

		//LCD backlight
		[DllImport("btSysLib.dll", EntryPoint = "btSetLCDBacklight", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btSetLCDBacklight(uint mode, IntPtr param);
		/// <summary>
		/// The IntPtr is an unmanaged buffer sized by the wrapper for BT_LCD_BACKLIGHT, which the
		/// native side fills.
		/// </summary>
		[DllImport("btSysLib.dll", EntryPoint = "btGetLCDBacklight", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btGetLCDBacklight(ref uint mode, IntPtr param);

		//Touchpanel enable
		[DllImport("btSysLib.dll", EntryPoint = "btSetTouchpanelEnable", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btSetTouchpanelEnable(int enable);
		/// <summary>
		/// Enable flags are int on the native side, not bool, so callers pass and read raw integer
		/// values.
		/// </summary>
		[DllImport("btSysLib.dll", EntryPoint = "btGetTouchpanelEnable", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btGetTouchpanelEnable(ref int enable);

		//Touchpanel sound
		[DllImport("btSysLib.dll", EntryPoint = "btSetTouchpanelSound", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btSetTouchpanelSound(IntPtr param);
		/// <summary>
		/// Only a raw buffer pointer crosses the boundary, so the managed wrapper alone decides
		/// that BT_TOUCH_SOUND is the layout read back.
		/// </summary>
		[DllImport("btSysLib.dll", EntryPoint = "btGetTouchpanelSound", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btGetTouchpanelSound(IntPtr param);

		//Key enable
		[DllImport("btSysLib.dll", EntryPoint = "btSetKeyEnable", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btSetKeyEnable(uint key);
		[DllImport("btSysLib.dll", EntryPoint = "btGetKeyEnable", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btGetKeyEnable(ref uint key);

		//Key sound
		[DllImport("btSysLib.dll", EntryPoint = "btSetKeySound", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btSetKeySound(IntPtr param);
		/// <summary>
		/// The key-sound wrappers also use BT_TOUCH_SOUND as their layout, so both sound settings
		/// share one structure shape.
		/// </summary>
		[DllImport("btSysLib.dll", EntryPoint = "btGetKeySound", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btGetKeySound(IntPtr param);

		//Key backlight
		[DllImport("btSysLib.dll", EntryPoint = "btSetKeyBacklight", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btSetKeyBacklight(uint mode);
		[DllImport("btSysLib.dll", EntryPoint = "btGetKeyBacklight", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btGetKeyBacklight(ref uint mode);

		//Key Assign
		[DllImport("btSysLib.dll", EntryPoint = "btSetKeyAssign", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btSetKeyAssign(uint keyval, uint vkey);
		[DllImport("btSysLib.dll", EntryPoint = "btGetKeyAssign", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btGetKeyAssign(uint keyval, ref uint vkey);
		/// <summary>
		/// refkey is passed by value and nowkey by reference, so only nowkey carries a value back
		/// from the native side.
		/// </summary>
		[DllImport("btSysLib.dll", EntryPoint = "btKeySense", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btKeySense(uint refkey, ref uint nowkey);

		//SD-CARD
		[DllImport("btSysLib.dll", EntryPoint = "btSetSDCardEnable", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btSetSDCardEnable(int enable);
		[DllImport("btSysLib.dll", EntryPoint = "btGetSDCardEnable", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btGetSDCardEnable(ref int enable);
		[DllImport("btSysLib.dll", EntryPoint = "btGetSDCardDetect", CharSet = CharSet.Unicode)]
		private static extern int NATIVE_btGetSDCardDetect(ref int detect);



		//SysLib API
		//------------------------------------
		//Battery
		public static int btGetMainBatteryLevel(ref uint level)
		{
			int ret = 0;

			// The native result is returned unchanged, and level is written directly through the
			// ref.
			ret = NATIVE_btGetMainBatteryLevel(ref level);

			return ret;
		}

		//Buzzer
		public static int btBuzzer(int on, LibDef.BT_BUZZER_PARAM param)
		{
			int ret = 0;
			// This instance only supplies the size passed to Marshal.SizeOf, and param replaces it
			// before marshalling.
			LibDef.BT_BUZZER_PARAM dat = new LibDef.BT_BUZZER_PARAM();

			//Structure Convert
			IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(dat));
			dat = param;
			// fDeleteOld is false because the buffer was just allocated and holds no earlier
			// marshalled structure whose contents would need releasing.
			Marshal.StructureToPtr(dat, p, false);

			ret = NATIVE_btBuzzer(on, p);

			// The buffer is released as soon as the native call returns, so the pointer p is
			// invalid from here on.
			Marshal.FreeCoTaskMem(p);

			return ret;
		}

		//Vibrator
		public static int btVibrator(int on, LibDef.BT_VIBRATOR_PARAM param)
		{
			int ret = 0;
			LibDef.BT_VIBRATOR_PARAM dat = new LibDef.BT_VIBRATOR_PARAM();

			//Structure Convert
			IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(dat));
			// The same pattern as btBuzzer applies: allocate by size, marshal param into the
			// buffer, call, then free.
			dat = param;
			Marshal.StructureToPtr(dat, p, false);

			ret = NATIVE_btVibrator(on, p);

			Marshal.FreeCoTaskMem(p);

			return ret;
		}

		//LED
		public static int btLED(int on, LibDef.BT_LED_PARAM param)
		{
			int ret = 0;
			LibDef.BT_LED_PARAM dat = new LibDef.BT_LED_PARAM();

			//Structure Convert
			IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(dat));
			// After this step, p holds the unmanaged layout of param that the native LED call
			// reads.
			dat = param;
			Marshal.StructureToPtr(dat, p, false);

			ret = NATIVE_btLED(on, p);

			Marshal.FreeCoTaskMem(p);

			return ret;
		}

		//LCD rotation
		public static int btSetLCDRotation(uint angle)
		{
			int ret = 0;

			ret = NATIVE_btSetLCDRotation(angle);

			return ret;
		}

		public static int btGetLCDRotation(ref uint angle)
		{
			int ret = 0;

			ret = NATIVE_btGetLCDRotation(ref angle);

			return ret;
		}

		//LCD backlight
		public static int btSetLCDBacklight(uint mode, LibDef.BT_LCD_BACKLIGHT param)
		{
			int ret = 0;
			// mode travels by value beside the structure pointer, so the native call receives both
			// the mode and the marshalled parameters.
			LibDef.BT_LCD_BACKLIGHT dat = new LibDef.BT_LCD_BACKLIGHT();

			//Structure Convert
			IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(dat));
			dat = param;
			Marshal.StructureToPtr(dat, p, false);

			ret = NATIVE_btSetLCDBacklight(mode, p);

			Marshal.FreeCoTaskMem(p);

			return ret;
		}

		public static int btGetLCDBacklight(ref uint mode, ref LibDef.BT_LCD_BACKLIGHT param)
		{
			int ret = 0;

			LibDef.BT_LCD_BACKLIGHT dat = new LibDef.BT_LCD_BACKLIGHT();
			
			// The buffer is not initialised before the call, so its contents are meaningful only
			// if the native function writes them.
			IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(dat));

			ret = NATIVE_btGetLCDBacklight(ref mode, p);
			
			// On a nonzero result param is left as the caller passed it, so callers must check the
			// return value before trusting param.
			if(ret == 0)
			{
				// PtrToStructure builds a managed BT_LCD_BACKLIGHT from the unmanaged bytes the
				// native call wrote.
				dat = (LibDef.BT_LCD_BACKLIGHT)Marshal.PtrToStructure(p, typeof(LibDef.BT_LCD_BACKLIGHT));
				param = dat;
			}
			
			// The buffer is freed on both the success and failure paths, after any copy-back.
			Marshal.FreeCoTaskMem(p);

			return ret;
		}

		//Touchpanel enable
		public static int btSetTouchpanelEnable(int enable)
		{
			int ret = 0;

			ret = NATIVE_btSetTouchpanelEnable(enable);

			return ret;
		}

		public static int btGetTouchpanelEnable(ref int enable)
		{
			int ret = 0;

			ret = NATIVE_btGetTouchpanelEnable(ref enable);

			return ret;
		}

		//Touchpanel sound
		public static int btSetTouchpanelSound(LibDef.BT_TOUCH_SOUND param)
		{
			int ret = 0;
			LibDef.BT_TOUCH_SOUND dat = new LibDef.BT_TOUCH_SOUND();

			//Structure Convert
			IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(dat));
			dat = param;
			Marshal.StructureToPtr(dat, p, false);
			
			// The native function reads the marshalled BT_TOUCH_SOUND through p during this call
			// only.
			ret = NATIVE_btSetTouchpanelSound(p);

			Marshal.FreeCoTaskMem(p);

			return ret;
		}

		public static int btGetTouchpanelSound(ref LibDef.BT_TOUCH_SOUND param)
		{
			int ret = 0;

			LibDef.BT_TOUCH_SOUND dat = new LibDef.BT_TOUCH_SOUND();
			
			IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(dat));

			ret = NATIVE_btGetTouchpanelSound(p);
			
			// The result is copied back only when the native call returns 0, matching
			// btGetLCDBacklight.
			if(ret == 0)
			{
				dat = (LibDef.BT_TOUCH_SOUND)Marshal.PtrToStructure(p, typeof(LibDef.BT_TOUCH_SOUND));
				param = dat;
			}
			
			Marshal.FreeCoTaskMem(p);

			return ret;
		}

		//Key enable
		public static int btSetKeyEnable(uint key)
		{
			int ret = 0;

			ret = NATIVE_btSetKeyEnable(key);

			return ret;
		}

		public static int btGetKeyEnable(ref uint key)
		{
			int ret = 0;

			ret = NATIVE_btGetKeyEnable(ref key);

			return ret;
		}

		//Key sound
		public static int btSetKeySound(LibDef.BT_TOUCH_SOUND param)
		{
			int ret = 0;
			LibDef.BT_TOUCH_SOUND dat = new LibDef.BT_TOUCH_SOUND();

			//Structure Convert
			IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(dat));
			dat = param;
			// The key-sound setter marshals the same BT_TOUCH_SOUND type as the touch-panel sound
			// setter, but calls a different native entry point.
			Marshal.StructureToPtr(dat, p, false);
			
			ret = NATIVE_btSetKeySound(p);

			Marshal.FreeCoTaskMem(p);

			return ret;
		}

		public static int btGetKeySound(ref LibDef.BT_TOUCH_SOUND param)
		{
			int ret = 0;

			LibDef.BT_TOUCH_SOUND dat = new LibDef.BT_TOUCH_SOUND();
			
			IntPtr p = Marshal.AllocCoTaskMem(Marshal.SizeOf(dat));

			ret = NATIVE_btGetKeySound(p);
			
			// A nonzero result leaves param untouched, so any earlier key-sound value the caller
			// held survives a failed read.
			if(ret == 0)
			{
				dat = (LibDef.BT_TOUCH_SOUND)Marshal.PtrToStructure(p, typeof(LibDef.BT_TOUCH_SOUND));
				param = dat;
			}
			
			Marshal.FreeCoTaskMem(p);

			return ret;
		}

		//Key backlight
		public static int btSetKeyBacklight(uint mode)
		{
			int ret = 0;

			// mode is passed as a plain uint with no range check here, so any validation happens
			// on the native side.
			ret = NATIVE_btSetKeyBacklight(mode);

			return ret;
		}

		public static int btGetKeyBacklight(ref uint mode)
		{
			int ret = 0;

			ret = NATIVE_btGetKeyBacklight(ref mode);

			return ret;
		}

		//Key Assign
		public static int btSetKeyAssign(uint keyval, uint vkey)
		{
			int ret = 0;

			// keyval and vkey are forwarded as given, and this wrapper checks neither value.
			ret = NATIVE_btSetKeyAssign(keyval, vkey);

			return ret;
		}

		public static int btGetKeyAssign(uint keyval, ref uint vkey)
		{
			int ret = 0;

			// vkey receives the current assignment for keyval through the ref parameter.
			ret = NATIVE_btGetKeyAssign(keyval, ref vkey);

			return ret;
		}

		public static int btKeySense(uint refkey, ref uint nowkey)
		{
			int ret = 0;

			// refkey goes in by value and nowkey is written back through the ref, with the native
			// result returned unchanged.
			ret = NATIVE_btKeySense(refkey, ref nowkey);

			return ret;
		}

		//SD-CARD
		public static int btSetSDCardEnable(int enable)
		{
			int ret = 0;

			// enable is an int flag passed through unchanged, mirroring the int read back by
			// btGetSDCardEnable.
			ret = NATIVE_btSetSDCardEnable(enable);

			return ret;
		}

		public static int btGetSDCardEnable(ref int enable)
		{
			int ret = 0;

			ret = NATIVE_btGetSDCardEnable(ref enable);

			return ret;
		}

		public static int btGetSDCardDetect(ref int detect)
		{
			int ret = 0;
			// detect is written by the native call through the ref, separately from the enable
			// setting read by btGetSDCardEnable.
			ret = NATIVE_btGetSDCardDetect(ref detect);
			return ret;
		}


	}
}
