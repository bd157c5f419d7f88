/* Stand-in for D3DX (d3dx9_43.dll), not D3DX: a mesh or texture loads when its file opens, DrawSubset
   and DrawTextA print what they would draw, and the matrix functions compute (row vectors, left-handed). */
#include <math.h>
#include <stdio.h>
#include <string.h>
#include "d3d9.h"

#define E_FAIL ((long)0x80004005)

typedef struct { float m[4][4]; } Matrix;
typedef struct { float x, y, z; } Vector;

static long COM DrawSubset(Object *self, unsigned subset)
{
    printf("DrawSubset %s %u\n", self->name, subset);
    return 0;
}

static int COM DrawTextA(Object *self, void *sprite, const char *text, int count, void *rect, unsigned format,
                         unsigned color)
{
    printf("DrawTextA %.*s\n", count < 0 ? (int)strlen(text) : count, text);
    return 1;
}

static void *mesh[4] = { [2] = Release, [3] = DrawSubset };
static void *texture[3] = { [2] = Release };
static void *font[15] = { [2] = Release, [14] = DrawTextA };

static long load(void **vtbl, const char *file, Object **result)
{
    FILE *f = fopen(file, "rb");
    if (!f)
        return E_FAIL;
    fclose(f);
    *result = make(vtbl, file);
    return 0;
}

long D3DXCreateTextureFromFileA(void *device, const char *file, Object **result)
{
    return load(texture, file, result);
}

long D3DXLoadMeshFromXA(const char *file, unsigned options, void *device, void **adjacency, void **materials,
                        void **effects, unsigned *count, Object **result)
{
    return load(mesh, file, result);
}

long D3DXCreateFontA(void *device, int height, unsigned width, unsigned weight, unsigned levels, int italic,
                     unsigned charset, unsigned precision, unsigned quality, unsigned pitch, const char *face,
                     Object **result)
{
    *result = make(font, face);
    return 0;
}

Matrix *D3DXMatrixMultiply(Matrix *out, const Matrix *a, const Matrix *b)
{
    Matrix r;
    for (int i = 0; i < 4; i++)
        for (int j = 0; j < 4; j++)
            r.m[i][j] = a->m[i][0] * b->m[0][j] + a->m[i][1] * b->m[1][j] + a->m[i][2] * b->m[2][j] + a->m[i][3] * b->m[3][j];
    *out = r;
    return out;
}

Matrix *D3DXMatrixTranslation(Matrix *out, float x, float y, float z)
{
    *out = (Matrix){ { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { x, y, z, 1 } } };
    return out;
}

Matrix *D3DXMatrixRotationY(Matrix *out, float angle)
{
    float c = cosf(angle), s = sinf(angle);
    *out = (Matrix){ { { c, 0, -s, 0 }, { 0, 1, 0, 0 }, { s, 0, c, 0 }, { 0, 0, 0, 1 } } };
    return out;
}

static Vector cross(Vector a, Vector b) { return (Vector){ a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x }; }
static float dot(Vector a, Vector b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

static Vector normal(Vector a)
{
    float length = sqrtf(dot(a, a));
    return (Vector){ a.x / length, a.y / length, a.z / length };
}

Matrix *D3DXMatrixLookAtLH(Matrix *out, const Vector *eye, const Vector *at, const Vector *up)
{
    Vector z = normal((Vector){ at->x - eye->x, at->y - eye->y, at->z - eye->z });
    Vector x = normal(cross(*up, z)), y = cross(z, x);
    *out = (Matrix){ { { x.x, y.x, z.x, 0 }, { x.y, y.y, z.y, 0 }, { x.z, y.z, z.z, 0 },
                       { -dot(x, *eye), -dot(y, *eye), -dot(z, *eye), 1 } } };
    return out;
}

Matrix *D3DXMatrixPerspectiveFovLH(Matrix *out, float fovy, float aspect, float zn, float zf)
{
    float y = 1 / tanf(fovy / 2);
    *out = (Matrix){ { { y / aspect, 0, 0, 0 }, { 0, y, 0, 0 }, { 0, 0, zf / (zf - zn), 1 }, { 0, 0, -zn * zf / (zf - zn), 0 } } };
    return out;
}
