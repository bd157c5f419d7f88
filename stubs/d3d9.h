/* Shared by the stand-ins for Direct3D 9 and D3DX: their COM objects, each a vtable, a reference
   count and, for a mesh, texture or font, the file or face that it was made from. */
#ifdef __i386__
#define COM __attribute__((stdcall))
#else
#define COM
#endif

typedef struct { void **vtbl; long refs; char name[260]; } Object;

Object *make(void **vtbl, const char *name);
unsigned long COM Release(Object *self);
