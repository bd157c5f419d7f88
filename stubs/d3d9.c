/* Stand-in for Direct3D 9 (d3d9.dll), not Direct3D: it draws nothing and prints a line for each
   device call that decides what a frame shows. */
#include <stdio.h>
#include <stdlib.h>
#include "d3d9.h"

Object *make(void **vtbl, const char *name)
{
    Object *self = calloc(1, sizeof *self);
    self->vtbl = vtbl;
    self->refs = 1;
    snprintf(self->name, sizeof self->name, "%s", name);
    return self;
}

unsigned long COM Release(Object *self)
{
    long refs = --self->refs;
    if (!refs) {
        printf("Release %s\n", self->name);
        free(self);
    }
    return refs;
}

static long COM BeginScene(Object *self) { return 0; }
static long COM EndScene(Object *self) { return 0; }
static long COM SetRenderState(Object *self, unsigned state, unsigned value) { return 0; }

static long COM Clear(Object *self, unsigned count, const void *rects, unsigned flags, unsigned color, float z, unsigned s) { return 0; }

static long COM Present(Object *self, const void *source, const void *dest, void *window, const void *region)
{
    printf("Present\n");
    return 0;
}

static long COM SetTransform(Object *self, int state, const float *m)
{
    printf("SetTransform %d", state);
    for (int i = 0; i < 16; i++)
        printf(" %g", m[i]);
    printf("\n");
    return 0;
}

/* D3DMATERIAL9: diffuse, ambient, specular and emissive colours (r, g, b, a), then the power. */
static long COM SetMaterial(Object *self, const float *m)
{
    printf("SetMaterial diffuse %g %g %g emissive %g %g %g\n", m[0], m[1], m[2], m[12], m[13], m[14]);
    return 0;
}

static long COM SetTexture(Object *self, unsigned stage, Object *texture)
{
    printf("SetTexture %u %s\n", stage, texture ? texture->name : "none");
    return 0;
}

static void *device[66] = {
    [2] = Release, [17] = Present, [41] = BeginScene, [42] = EndScene, [43] = Clear, [44] = SetTransform,
    [49] = SetMaterial, [57] = SetRenderState, [65] = SetTexture,
};

static long COM CreateDevice(Object *self, unsigned adapter, int type, void *window, unsigned flags,
                             void *parameters, Object **result)
{
    *result = make(device, "IDirect3DDevice9");
    return 0;
}

static void *direct3d[17] = { [2] = Release, [16] = CreateDevice };

Object *Direct3DCreate9(unsigned version) { return make(direct3d, "IDirect3D9"); }
