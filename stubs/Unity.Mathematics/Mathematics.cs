// Stand-in for Unity.Mathematics: the vector types the scripts use. Not the package.
namespace Unity.Mathematics
{
    /// <summary>
    /// Unlike the package, these structs define no arithmetic or comparison operators, and float3
    /// converts to Vector3 but not back.
    /// </summary>
    public struct int2
    {
        public int x;
        public int y;

        public int2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static int2 zero => new int2(0, 0);
    }

    public struct int4
    {
        public int x;
        public int y;
        public int z;
        public int w;

        public int4(int x, int y, int z, int w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct float2
    {
        public float x;
        public float y;

        public float2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator float2(float value) => new float2(value, value);
    }

    public struct float3
    {
        public float x;
        public float y;
        public float z;

        public float3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float3 zero => new float3(0, 0, 0);

        public static implicit operator UnityEngine.Vector3(float3 value) => new UnityEngine.Vector3(value.x, value.y, value.z);
    }
}
