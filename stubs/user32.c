/*
 * Stand-in for Windows' user32.dll, which can't be had off Windows.
 * Only DestroyIcon, as Form1.getIconFromFilepath calls it: it frees the icon handle that
 * stubs/shell32.c hands out, a libgdiplus bitmap under Mono.
 * The build compiles it to libuser32.so beside hibunform.exe.
 */
int GdipDisposeImage(void *image);

int DestroyIcon(void *icon)
{
	return GdipDisposeImage(icon) == 0;
}
