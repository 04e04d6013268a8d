/*
 * Stand-in for the one call that src/GTApi.cs makes into gdi32.dll, which Linux lacks. Under
 * libgdiplus, Bitmap.GetHbitmap() hands out a GDI+ bitmap, so DeleteObject frees it as one.
 * Built with cc into libgdi32.dll.so (see src/GTX300CMD/GTX300CMD.csproj).
 */
extern int GdipDisposeImage(void *image);

int DeleteObject(void *object)
{
    GdipDisposeImage(object);
    return 1;
}
