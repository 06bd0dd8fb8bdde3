/*
 * Provides a double-precision 3D point with vector arithmetic, a set of scalar helpers sharing one
 * fixed tolerance, and conversions to a float vector and to a 2D point. The CPoint3 operators and
 * Normalized return a new point and leave their operands unchanged. The static Zero and Sgn treat
 * any magnitude under eps (0.01) as zero.
 */
using GameCore;
using System;

namespace GameCore
{
    public class CGeometry3D
    {
        public CGeometry3D()
        {

        }
        public class CPoint3 : IDeepCopy
        {
            public double x;
            public double y;
            public double z;
            public CPoint3()
            {
                x = 0.0;
                y = 0.0;
                z = 0.0;
            }
            public CPoint3(CPoint3 arg)
            {
                x = arg.x; y = arg.y; z = arg.z;
            }
            public CPoint3(double x1, double y1, double z1)
            {
                x = x1; y = y1; z = z1;
            }
            ~CPoint3()
            {

            }
            public object DeepCopy()
            {
                CPoint3 ret = new CPoint3();
                ret.x = x;
                ret.y = y;
                ret.z = z;
                return ret;
            }
            public override string ToString()
            {
                return "[" + this.x.ToString() + ", " + this.y.ToString() + ", " + this.z.ToString() + "]";
            }
            /// <summary>
            /// Divides each component by the Euclidean length, so (3, 0, 4) has length 5 and
            /// becomes (0.6, 0, 0.8).
            /// </summary>
            public CPoint3 Normalized()
            {
                double L = this.x * this.x + this.y * this.y + this.z * this.z;
                L = System.Math.Sqrt(L);
                return new CPoint3(this.x / L, this.y / L, this.z / L);
            }
            /// <summary>
            /// The length is computed in double and then narrowed to float, so digits beyond float
            /// precision are lost.
            /// </summary>
            public float Length()
            {
                return (float)System.Math.Sqrt(Sqr(x) + Sqr(y) + Sqr(z));
            }
            // xoz平面的2d点
            public CGeometry2D.CPoint ToPoint2()
            {
                // The 3D z becomes the 2D second coordinate, and y is dropped.
                return new CGeometry2D.CPoint(this.x, this.z);
            }
            public static CPoint3 operator +(CPoint3 argA, CPoint3 argB)
            {
                return new CPoint3(argA.x + argB.x, argA.y + argB.y, argA.z + argB.z);
            }
            public static CPoint3 operator -(CPoint3 argA, CPoint3 argB)
            {
                return new CPoint3(argA.x - argB.x, argA.y - argB.y, argA.z - argB.z);
            }
            public static CPoint3 operator *(CPoint3 argA, double argB)
            {
                return new CPoint3(argA.x * argB, argA.y * argB, argA.z * argB);
            }
            public static CPoint3 operator /(CPoint3 argA, double argB)
            {
                return new CPoint3(argA.x / argB, argA.y / argB, argA.z / argB);
            }
        }
        public static readonly double eps = 0.01;
        public static bool Zero(double x)
        {
            // Returns true only strictly inside (-0.01, 0.01), so exactly 0.01 does not count as
            // zero.
            return (x > 0 ? x : -x) < eps;
        }
        public static int Sgn(double x)
        {
            // Uses the same tolerance as Zero: 0.005 gives 0, 0.02 gives 1, -0.02 gives -1, and
            // exactly 0.01 or -0.01 gives 0.
            return (x > eps) ? 1 : ((x < -eps) ? -1 : (0));
        }
        public static double Sqr(double x)
        {
            return x * x;
        }

        // xoz 平面2d点
        public static float Distance(CPoint3 argA, CPoint3 argB)
        {
            // y never enters the sum, so (0, 5, 0) and (3, -2, 4) are 5 apart.
            return (float)System.Math.Sqrt(CGeometry3D.Sqr((argA.x - argB.x)) + CGeometry3D.Sqr((argA.z - argB.z)));
        }
        public static FloatVector3 Point3ToFloatV3(CPoint3 cp)
        {
            FloatVector3 ret = new FloatVector3();
            // Each component is narrowed from double to float; FloatV3ToPoint3 widens them back
            // but cannot recover the lost digits.
            ret.m_fX = (float)cp.x;
            ret.m_fY = (float)cp.y;
            ret.m_fZ = (float)cp.z;
            return ret;
        }
        public static CPoint3 FloatV3ToPoint3(FloatVector3 cp)
        {
            return new CPoint3(cp.m_fX, cp.m_fY, cp.m_fZ);
        }
    }
}
