/*
 * Stand-in for Windows' shell32.dll, which can't be had off Windows.
 * Only SHGetFileInfo, as Form1.getIconFromFilepath calls it: every file gets a blank
 * 16x16 icon. Under Mono an icon handle is a libgdiplus bitmap, so that is what hIcon holds.
 * The build compiles it to libshell32.so beside hibunform.exe.
 */
#include <stdint.h>

typedef struct
{
	void *hIcon;
	int iIcon;
	unsigned int dwAttributes;
} SHFILEINFO;

#define PixelFormat32bppARGB 0x26200A

int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);

uintptr_t SHGetFileInfo(const void *path, unsigned int attributes, SHFILEINFO *info, unsigned int size, unsigned int flags)
{
	void *bitmap = 0;

	if (GdipCreateBitmapFromScan0(16, 16, 0, PixelFormat32bppARGB, 0, &bitmap) != 0)
	{
		return 0;
	}
	info->hIcon = bitmap;
	return 1;
}
