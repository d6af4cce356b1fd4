/* Stand-in for the handheld terminal's native btSysLib.dll: not the device, only enough of it for
   Device to run here. Sets are kept in memory, sensors are read from the environment
   (BT_BATTERY_LEVEL, BT_SDCARD_DETECT, BT_KEYS_PRESSED), and the buzzer, vibrator and LED print to stderr. */
#include <stdio.h>
#include <stdlib.h>

typedef struct { unsigned int dwOn, dwOff, dwCount; unsigned char bTone, bVolume; } BT_BUZZER_PARAM;
typedef struct { unsigned int dwOn, dwOff, dwCount; } BT_VIBRATOR_PARAM;
typedef struct { unsigned int dwOn, dwOff, dwCount; unsigned char bColor; } BT_LED_PARAM;
typedef struct { unsigned int dwNormal, dwStandby, dwTimeout; } BT_LCD_BACKLIGHT;
typedef struct { unsigned int dwOn; unsigned char bTone, bVolume; } BT_TOUCH_SOUND;

#define KEYS 256

static unsigned int lcdRotation, lcdMode, keyEnable, keyBacklight, keyAssign[KEYS];
static int touchEnable = 1, sdEnable = 1;
static BT_LCD_BACKLIGHT lcdBacklight;
static BT_TOUCH_SOUND touchSound, keySound;

//Reads a sensor from the environment: non-zero when it is unset
static int sensor(const char *name, unsigned int *value)
{
	const char *s = getenv(name);
	if (s == NULL)
		return 1;
	*value = (unsigned int)strtoul(s, NULL, 0);
	return 0;
}

//Checks the on, off and count times shared by the buzzer, vibrator and LED
static int timesValid(unsigned int on, unsigned int off, unsigned int count)
{
	return on >= 1 && on <= 5000 && off <= 5000 && count <= 100;
}

int btGetMainBatteryLevel(unsigned int *level)
{
	return sensor("BT_BATTERY_LEVEL", level);
}

int btBuzzer(int on, BT_BUZZER_PARAM *p)
{
	if (!timesValid(p->dwOn, p->dwOff, p->dwCount) || p->bTone < 1 || p->bTone > 16 || p->bVolume < 1 || p->bVolume > 3)
		return 1;
	fprintf(stderr, "buzzer: on=%d dwOn=%u dwOff=%u dwCount=%u bTone=%u bVolume=%u\n", on, p->dwOn, p->dwOff, p->dwCount, p->bTone, p->bVolume);
	return 0;
}

int btVibrator(int on, BT_VIBRATOR_PARAM *p)
{
	if (!timesValid(p->dwOn, p->dwOff, p->dwCount))
		return 1;
	fprintf(stderr, "vibrator: on=%d dwOn=%u dwOff=%u dwCount=%u\n", on, p->dwOn, p->dwOff, p->dwCount);
	return 0;
}

int btLED(int on, BT_LED_PARAM *p)
{
	if (!timesValid(p->dwOn, p->dwOff, p->dwCount))
		return 1;
	fprintf(stderr, "LED: on=%d dwOn=%u dwOff=%u dwCount=%u bColor=%u\n", on, p->dwOn, p->dwOff, p->dwCount, p->bColor);
	return 0;
}

int btSetLCDRotation(unsigned int angle)
{
	if (angle != 0 && angle != 90 && angle != 180 && angle != 270)
		return 1;
	lcdRotation = angle;
	return 0;
}

int btGetLCDRotation(unsigned int *angle)
{
	*angle = lcdRotation;
	return 0;
}

int btSetLCDBacklight(unsigned int mode, BT_LCD_BACKLIGHT *p)
{
	lcdMode = mode;
	lcdBacklight = *p;
	return 0;
}

int btGetLCDBacklight(unsigned int *mode, BT_LCD_BACKLIGHT *p)
{
	*mode = lcdMode;
	*p = lcdBacklight;
	return 0;
}

int btSetTouchpanelEnable(int enable)
{
	touchEnable = enable;
	return 0;
}

int btGetTouchpanelEnable(int *enable)
{
	*enable = touchEnable;
	return 0;
}

int btSetTouchpanelSound(BT_TOUCH_SOUND *p)
{
	touchSound = *p;
	return 0;
}

int btGetTouchpanelSound(BT_TOUCH_SOUND *p)
{
	*p = touchSound;
	return 0;
}

int btSetKeyEnable(unsigned int key)
{
	keyEnable = key;
	return 0;
}

int btGetKeyEnable(unsigned int *key)
{
	*key = keyEnable;
	return 0;
}

int btSetKeySound(BT_TOUCH_SOUND *p)
{
	keySound = *p;
	return 0;
}

int btGetKeySound(BT_TOUCH_SOUND *p)
{
	*p = keySound;
	return 0;
}

int btSetKeyBacklight(unsigned int mode)
{
	keyBacklight = mode;
	return 0;
}

int btGetKeyBacklight(unsigned int *mode)
{
	*mode = keyBacklight;
	return 0;
}

int btSetKeyAssign(unsigned int keyval, unsigned int vkey)
{
	if (keyval >= KEYS)
		return 1;
	keyAssign[keyval] = vkey;
	return 0;
}

int btGetKeyAssign(unsigned int keyval, unsigned int *vkey)
{
	if (keyval >= KEYS)
		return 1;
	*vkey = keyAssign[keyval];
	return 0;
}

int btKeySense(unsigned int refkey, unsigned int *nowkey)
{
	unsigned int held;
	if (sensor("BT_KEYS_PRESSED", &held))
		return 1;
	*nowkey = held & refkey;
	return 0;
}

int btSetSDCardEnable(int enable)
{
	sdEnable = enable;
	return 0;
}

int btGetSDCardEnable(int *enable)
{
	*enable = sdEnable;
	return 0;
}

int btGetSDCardDetect(int *detect)
{
	unsigned int value;
	if (sensor("BT_SDCARD_DETECT", &value))
		return 1;
	*detect = (int)value;
	return 0;
}
