// Stand-in for the Unity engine's value types: Vector3, Vector4, Color and Quaternion, with the
// members and operators the game's scripts use.
namespace UnityEngine
{
    public struct Vector3
    {
        public static readonly Vector3 one = new Vector3(1, 1, 1);
        public static readonly Vector3 up = new Vector3(0, 1, 0);
        public static readonly Vector3 right = new Vector3(1, 0, 0);
        public static readonly Vector3 forward = new Vector3(0, 0, 1);

        public float x;
        public float y;
        public float z;

        public Vector3(float iX, float iY, float iZ)
        {
            x = iX;
            y = iY;
            z = iZ;
        }

        public static Vector3 operator +(Vector3 iFirst, Vector3 iSecond)
        {
            return new Vector3(iFirst.x + iSecond.x, iFirst.y + iSecond.y, iFirst.z + iSecond.z);
        }

        public static Vector3 operator -(Vector3 iFirst, Vector3 iSecond)
        {
            return new Vector3(iFirst.x - iSecond.x, iFirst.y - iSecond.y, iFirst.z - iSecond.z);
        }

        public static Vector3 operator *(Vector3 iVector, float iScale)
        {
            return new Vector3(iVector.x * iScale, iVector.y * iScale, iVector.z * iScale);
        }

        public static Vector3 operator *(float iScale, Vector3 iVector)
        {
            return iVector * iScale;
        }
    }

    public struct Vector4
    {
        public static readonly Vector4 zero = new Vector4();

        public float x;
        public float y;
        public float z;
        public float w;
    }

    public struct Color
    {
        public static readonly Color white = new Color(1, 1, 1, 1);

        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float iR, float iG, float iB, float iA)
        {
            r = iR;
            g = iG;
            b = iB;
            a = iA;
        }

        public static implicit operator Color(Vector4 iVector)
        {
            return new Color(iVector.x, iVector.y, iVector.z, iVector.w);
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion { w = 1 };

        public float x;
        public float y;
        public float z;
        public float w;

        /// <summary>
        /// Unity's AngleAxis normalizes the axis, but this stub multiplies the given axis by the
        /// sine of the half angle as it is, so only a unit axis gives a unit rotation.
        /// </summary>
        public static Quaternion AngleAxis(float iAngle, Vector3 iAxis)
        {
            double theHalf = iAngle * System.Math.PI / 360;
            float theSin = (float)System.Math.Sin(theHalf);
            return new Quaternion { x = iAxis.x * theSin, y = iAxis.y * theSin, z = iAxis.z * theSin, w = (float)System.Math.Cos(theHalf) };
        }
    }
}
