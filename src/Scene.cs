using System.Runtime.InteropServices;

internal partial class Module
{
    [DllImport("d3dx9_43.dll")]
    public static extern unsafe D3DXMATRIX* D3DXMatrixTranslation(D3DXMATRIX* pOut, float x, float y, float z);

    [DllImport("d3dx9_43.dll")]
    public static extern unsafe D3DXMATRIX* D3DXMatrixRotationY(D3DXMATRIX* pOut, float Angle);

    [DllImport("d3dx9_43.dll")]
    public static extern unsafe D3DXMATRIX* D3DXMatrixLookAtLH(D3DXMATRIX* pOut, D3DXVECTOR3* pEye, D3DXVECTOR3* pAt, D3DXVECTOR3* pUp);

    [DllImport("d3dx9_43.dll")]
    public static extern unsafe D3DXMATRIX* D3DXMatrixPerspectiveFovLH(D3DXMATRIX* pOut, float fovy, float Aspect, float zn, float zf);

    /// <summary>
    /// Sets the view from the eye (+4..+12) looking level along the front, at (x + front.x, front.y,
    /// z + front.z), front.y being the eye's height; then a perspective of a quarter circle with the
    /// aspect of the width and height at +32 and +36.
    /// </summary>
    public static unsafe void SetViewAndProjection(CCamera* x)
    {
        IDirect3DDevice9* device = *(IDirect3DDevice9**)x;
        D3DXVECTOR3 eye, at, up;
        Construct(&eye, *(float*)((nint)x + 4), *(float*)((nint)x + 8), *(float*)((nint)x + 12));
        Construct(&at, *(float*)((nint)x + 4) + *(float*)((nint)x + 16), *(float*)((nint)x + 20), *(float*)((nint)x + 12) + *(float*)((nint)x + 24));
        Construct(&up, 0.0F, 1.0F, 0.0F);
        D3DXMATRIX matrix;
        D3DXMatrixLookAtLH(&matrix, &eye, &at, &up);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, int, D3DXMATRIX*, int>)ComMethod(device, 44 /*SetTransform*/))(device, 2 /*D3DTS_VIEW*/, &matrix);
        D3DXMatrixPerspectiveFovLH(&matrix, 0.7853982F, (float)*(int*)((nint)x + 32) / *(int*)((nint)x + 36), 1.0F, 1000.0F);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, int, D3DXMATRIX*, int>)ComMethod(device, 44 /*SetTransform*/))(device, 3 /*D3DTS_PROJECTION*/, &matrix);
    }

    /// <summary>
    /// Gives loaded back; when it is false, MessageBoxA first names the file that failed.
    /// </summary>
    public static unsafe bool CheckLoaded(bool loaded, std.basic_string* file)
    {
        if (!loaded)
        {
            MessageBoxA(null, c_str(file), CString("Missing file"), 0U);
        }

        return loaded;
    }

    /// <summary>
    /// The street: the device at +0, copies of its mesh's and texture's file names at +12 and +40,
    /// the mesh at +4 and the texture at +8; false when either fails to load.
    /// </summary>
    public static unsafe bool Load(C3DStreet* x, IDirect3DDevice9* device, std.basic_string* mesh, std.basic_string* texture)
    {
        *(IDirect3DDevice9**)x = device;
        Construct((std.basic_string*)((nint)x + 12), mesh);
        Construct((std.basic_string*)((nint)x + 40), texture);
        return CheckLoaded(D3DXLoadMeshFromXA(c_str((std.basic_string*)((nint)x + 12)), 0x220U /*D3DXMESH_MANAGED*/, device, null, null, null, null, (ID3DXMesh**)((nint)x + 4)) >= 0, (std.basic_string*)((nint)x + 12))
            && CheckLoaded(D3DXCreateTextureFromFileA(device, c_str((std.basic_string*)((nint)x + 40)), (IDirect3DTexture9**)((nint)x + 8)) >= 0, (std.basic_string*)((nint)x + 40));
    }

    /// <summary>
    /// Draws the street where it lies, at the origin, in white with its texture.
    /// </summary>
    public static unsafe void Draw(C3DStreet* x)
    {
        IDirect3DDevice9* device = *(IDirect3DDevice9**)x;
        D3DXMATRIX world;
        D3DXMatrixTranslation(&world, 0.0F, 0.0F, 0.0F);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, int, D3DXMATRIX*, int>)ComMethod(device, 44 /*SetTransform*/))(device, 256 /*D3DTS_WORLD*/, &world);
        float* material = stackalloc float[17] /*D3DMATERIAL9*/;
        for (int i = 0; i < 8; i++)
        {
            material[i] = 1.0F; // diffuse and ambient
        }

        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, float*, int>)ComMethod(device, 49 /*SetMaterial*/))(device, material);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, uint, IDirect3DTexture9*, int>)ComMethod(device, 65 /*SetTexture*/))(device, 0U, *(IDirect3DTexture9**)((nint)x + 8));
        ID3DXMesh* mesh = *(ID3DXMesh**)((nint)x + 4);
        ((delegate* unmanaged[Stdcall]<ID3DXMesh*, uint, int>)ComMethod(mesh, 3 /*DrawSubset*/))(mesh, 0U);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, uint, IDirect3DTexture9*, int>)ComMethod(device, 65 /*SetTexture*/))(device, 0U, null);
    }

    /// <summary>
    /// Destructor: releases the mesh and the texture and frees the file names.
    /// </summary>
    public static unsafe void Destroy(C3DStreet* x)
    {
        Release(*(ID3DXMesh**)((nint)x + 4));
        Release(*(IDirect3DTexture9**)((nint)x + 8));
        Destroy((std.basic_string*)((nint)x + 12));
        Destroy((std.basic_string*)((nint)x + 40));
    }

    /// <summary>
    /// The C3DLights part of a 3D traffic or pedestrian light: the device at +0, the place x, z and
    /// angle (SetPlace), and a copy of the mesh's file name at +28, the mesh loaded at +4; false when the
    /// mesh fails to load.
    /// </summary>
    public static unsafe bool Load(C3DLights* x, IDirect3DDevice9* device, std.basic_string* file, float* place)
    {
        *(IDirect3DDevice9**)x = device;
        SetPlace(x, place[0], place[1], place[2]);
        std.basic_string* copy = Construct((std.basic_string*)((nint)x + 28), file);
        return CheckLoaded(D3DXLoadMeshFromXA(c_str(copy), 0x220U /*D3DXMESH_MANAGED*/, device, null, null, null, null, (ID3DXMesh**)((nint)x + 4)) >= 0, copy);
    }

    /// <summary>
    /// Draws a 3D light turned by its angle at its place: the housing (subset 0) in grey, then lamp i
    /// (subset i + 1) in its colour, glowing when its flag at +24 + i is set and at a fifth when not.
    /// </summary>
    public static unsafe void Draw(C3DLights* x, float* colours, int lamps)
    {
        IDirect3DDevice9* device = *(IDirect3DDevice9**)x;
        D3DXMATRIX world, place;
        D3DXMatrixRotationY(&world, *(float*)((nint)x + 16) /*angle*/);
        D3DXMatrixTranslation(&place, *(float*)((nint)x + 8) /*x*/, 0.0F, *(float*)((nint)x + 12) /*z*/);
        D3DXMatrixMultiply(&world, &world, &place);
        ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, int, D3DXMATRIX*, int>)ComMethod(device, 44 /*SetTransform*/))(device, 256 /*D3DTS_WORLD*/, &world);
        ID3DXMesh* mesh = *(ID3DXMesh**)((nint)x + 4);
        float* material = stackalloc float[17] /*D3DMATERIAL9*/;
        for (int i = 0; i <= lamps; i++)
        {
            bool lit = i > 0 && *(bool*)((nint)x + 23 + i);
            for (int c = 0; c < 3; c++)
            {
                float colour = i == 0 ? 0.3F : colours[3 * i - 3 + c];
                material[c] = material[4 + c] = lit || i == 0 ? colour : colour * 0.2F; // diffuse, ambient
                material[12 + c] = lit ? colour : 0.0F; // emissive
            }

            material[3] = material[7] = 1.0F;
            ((delegate* unmanaged[Stdcall]<IDirect3DDevice9*, float*, int>)ComMethod(device, 49 /*SetMaterial*/))(device, material);
            ((delegate* unmanaged[Stdcall]<ID3DXMesh*, uint, int>)ComMethod(mesh, 3 /*DrawSubset*/))(mesh, (uint)i);
        }
    }

    /// <summary>
    /// Destructor of a 3D traffic light: releases the mesh and frees its file name.
    /// </summary>
    public static unsafe void Destroy(C3DTrafficLight* x)
    {
        Release(*(ID3DXMesh**)((nint)x + 4));
        Destroy((std.basic_string*)((nint)x + 28));
    }

    /// <summary>
    /// Destructor of a 3D pedestrian light, as the traffic light's.
    /// </summary>
    public static unsafe void Destroy(C3DPedLight* x)
    {
        Release(*(ID3DXMesh**)((nint)x + 4));
        Destroy((std.basic_string*)((nint)x + 28));
    }

    /// <summary>
    /// The text on the device (+0) in a 20-pixel Arial font (+4), with no text yet (+16, SetText).
    /// </summary>
    public static unsafe CText* Construct(CText* x, IDirect3DDevice9* device)
    {
        *(IDirect3DDevice9**)x = device;
        D3DXCreateFontA(device, 20, 0U, 400U /*FW_NORMAL*/, 1U, 0, 1U /*DEFAULT_CHARSET*/, 0U, 0U, 0U, CString("Arial"), (ID3DXFont**)((nint)x + 4));
        SetText(x, null);
        return x;
    }

    /// <summary>
    /// Draws the text in white at the top left.
    /// </summary>
    public static unsafe void Draw(CText* x)
    {
        ID3DXFont* font = *(ID3DXFont**)((nint)x + 4);
        int* rect = stackalloc int[4];
        rect[0] = rect[1] = 10;
        ((delegate* unmanaged[Stdcall]<ID3DXFont*, void*, sbyte*, int, int*, uint, uint, int>)ComMethod(font, 14 /*DrawTextA*/))(
            font, null, *(sbyte**)((nint)x + 16) /*text*/, -1, rect, 0x100U /*DT_NOCLIP*/, 0xFFFFFFFFU);
    }

    /// <summary>
    /// Destructor: releases the font.
    /// </summary>
    public static unsafe void Destroy(CText* x)
    {
        Release(*(ID3DXFont**)((nint)x + 4));
    }
}
