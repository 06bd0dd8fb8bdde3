/*
 * Does 2D geometry on the ground plane, where a point's x and y map to a FloatVector3's m_fX and
 * m_fZ. CPoint carries the vector arithmetic: * between two points is the cross product and / is
 * the dot product. CLine builds on these for side tests, distance to a segment and line
 * intersection. The static helpers combine both into segment crossing, angle and convex-polygon
 * tests, and convert between facing angles and direction vectors. The side, crossing and equality
 * tests go through Sgn, which treats values within eps of zero as zero, so near-collinear cases
 * count as collinear.
 */
using System;
using UnityEngine;

namespace GameCore {
    public class CGeometry2D {
        // Geometry Check

        public static readonly double eps = 0.01;
        /// <summary>
        /// Float copy of pi, so degree-to-radian conversions that use it carry float precision even
        /// in double math.
        /// </summary>
        public static readonly float PI = (float)System.Math.PI;
        public static readonly CPoint ZERO = new CPoint();

        public class CPoint : IDeepCopy {
            public double x, y;

            public CPoint() { x = 0; y = 0; }

            public CPoint(CPoint arg) {
                this.x = arg.x;
                this.y = arg.y;
            }

            /// <summary>
            /// Takes the horizontal plane of the vector: m_fX becomes x, m_fZ becomes y, and m_fY
            /// is dropped.
            /// </summary>
            public CPoint(FloatVector3 arg) {
                this.x = arg.m_fX;
                this.y = arg.m_fZ;
            }

            public CPoint(double x1, double y1) {
                x = x1;
                y = y1;
            }

            ~CPoint() {
            }

            public object DeepCopy() {
                return new CPoint() { x = this.x, y = this.y };
            }

            public override string ToString() {
                return '[' + x.ToString() + ", " + y.ToString() + ']';
            }

            /// <summary>
            /// Compares each axis within eps, so (0, 0) and (0.005, -0.009) count as the same
            /// point.
            /// </summary>
            public bool IsSame(CPoint arg) {
                return Sgn(x - arg.x) == 0 && Sgn(y - arg.y) == 0;
            }

            /// <summary>
            /// Vectors shorter than 0.001 yield (0, 0) rather than a division by a tiny length.
            /// </summary>
            public CPoint Normalized() {
                double tLength = this.x * this.x + this.y * this.y;
                tLength = System.Math.Sqrt(tLength);
                if (tLength <= 0.001f) {
                    return new CPoint(0, 0);
                } else {
                    return new CPoint(this.x / tLength, this.y / tLength);
                }
            }
            public float Length() {
            	return (float)System.Math.Sqrt(Sqr(x) + Sqr(y));
            }

            /// <summary>
            /// Reverses the FloatVector3 mapping: y goes back into the third coordinate, with
            /// height 0.
            /// </summary>
            public CGeometry3D.CPoint3 ToPoint3() {
                return new CGeometry3D.CPoint3(this.x, 0, this.y);
            }

            /// <summary>
            /// angle is in degrees, and a positive angle turns counterclockwise about sc; (2, 0)
            /// turned 90 about (1, 0) lands at about (1, 1).
            /// </summary>
            public CPoint RotateByPoint(CPoint sc, double angle) {
                angle = angle * PI / 180;
                CPoint tOff = this - sc;
                double cos = System.Math.Cos(angle) , sin = System.Math.Sin(angle);
                return sc + new CPoint(tOff.x * cos - tOff.y * sin, tOff.x * sin + tOff.y * cos);
            }

            /// <summary>
            /// Turns the vector 90 degrees counterclockwise: (1, 0) becomes (0, 1).
            /// </summary>
            public CPoint TLeft() {
                return new CPoint(-y, x);
            }

            public static CPoint operator +(CPoint argA, CPoint argB) {
                return new CPoint(argA.x + argB.x, argA.y + argB.y);
            }

            public static CPoint operator -(CPoint argA, CPoint argB) {
                return new CPoint(argA.x - argB.x, argA.y - argB.y);
            }

            public static CPoint operator *(CPoint argA, double argB) {
                return new CPoint(argA.x * argB, argA.y * argB);
            }

            public static CPoint operator /(CPoint argA, double argB) {
                return new CPoint(argA.x / argB, argA.y / argB);
            }

            /// <summary>
            /// z of the cross product: positive when argB is counterclockwise of argA, e.g. (1, 0)
            /// * (0, 1) = 1.
            /// </summary>
            public static double operator *(CPoint argA, CPoint argB) {
                return argA.x * argB.y - argA.y * argB.x;
            }

            public static double operator /(CPoint argA, CPoint argB) {
                return argA.x * argB.x + argA.y * argB.y;
            }
        };

        public class CLine {
            public CPoint a, b;

            public CLine() {
                a = new CPoint();
                b = new CPoint();
            }

            /// <summary>
            /// Copies the endpoints, so later changes to the caller's points do not move the line.
            /// </summary>
            public CLine(CPoint a, CPoint b) {
                this.a = (CPoint)a.DeepCopy();
                this.b = (CPoint)b.DeepCopy();
            }

            public CLine(double x1, double y1, double x2, double y2) {
                a = new CPoint(x1, y1);
                b = new CPoint(x2, y2);
            }

            public override string ToString() {
                return '{' + a.ToString() + " - " + b.ToString() + '}';
            }

            /// <summary>
            /// 1 means arg is left of a→b, -1 right, 0 within eps of the infinite line through a
            /// and b.
            /// </summary>
            public int Direction(CPoint arg) {
                return Sgn(this * arg);
            }

            // Distance to Segment
            public double DisPoint2Seg(CPoint arg) {
                // A degenerate segment is treated as a point, which also avoids dividing by a zero
                // length below.
                if (a.IsSame(b))
                    return Distance(a, arg);
                // tArg - arg is perpendicular to the segment, so arg and tArg span the
                // perpendicular line through arg.
                CPoint tArg = arg + (a - b).TLeft();
                // A positive product means a and b lie on the same side of that perpendicular, so
                // the foot falls outside the segment and the nearer endpoint wins. Example:
                // a=(0,0), b=(2,0), arg=(3,1) gives -6 * -2 = 12, so the result is the distance to
                // b, about 1.414.
                if ((arg - a) * (tArg - a) * ((arg - b) * (tArg - b)) > 0) {
                    double radis_a = Distance(arg, a);
                    double radis_b = Distance(arg, b);
                    return System.Math.Min(radis_a, radis_b);
                } else {
                    // Cross product over length is the perpendicular distance: a=(0,0), b=(2,0),
                    // arg=(1,3) gives 6 / 2 = 3.
                    double rdistance = System.Math.Abs(this * arg / Distance(a, b));
                    return rdistance;
                }
            }

            // Point On Segment
            public bool OnSeg(CPoint arg) {
                // Tests only that arg lies inside the axis-aligned box spanned by a and b, bounds
                // included and without eps; whether arg is on the line is not tested here.
                double argXa = a.x;
                double argXb = b.x;
                if (argXa > argXb) {
                    double temp = argXa;
                    argXa = argXb;
                    argXb = temp;
                }
                if (arg.x < argXa || arg.x > argXb) return false;

                double argYa = a.y;
                double argYb = b.y;
                if (argYa > argYb) {
                    double temp = argYa;
                    argYa = argYb;
                    argYb = temp;
                }
                if (arg.y < argYa || arg.y > argYb) return false;

                return true;
            }

            /// <summary>
            /// Cross of (b - a) and (argB - a), the value whose sign Direction returns.
            /// </summary>
            public static double operator *(CLine argA, CPoint argB) {
                return (argA.b - argA.a) * (argB - argA.a);
            }

            /// <summary>
            /// Dot of the vectors from argB to each endpoint; it is at most zero when argB lies
            /// between them, e.g. a=(0,0), b=(2,0), argB=(1,0) gives -1.
            /// </summary>
            public static double operator /(CLine argA, CPoint argB) {
                return (argB - argA.a) / (argB - argA.b);
            }
        };

        public static bool Zero(double x) {
            return (x > 0 ? x : -x) < eps;
        }

        public static int Sgn(double x) {
            return (x > eps) ? 1 : ((x < -eps) ? -1 : 0);
        }

        /// <summary>
        /// Maps negatives to 2 instead of -1 so the result can index a three-element array, as
        /// InsideConvex does.
        /// </summary>
        public static int Sgn012(double x) {
            return (x > eps) ? 1 : ((x < -eps) ? 2 : 0);
        }

        public static double Sqr(double x) {
            return x * x;
        }

        /// <summary>
        /// Returns 2 for a proper crossing, 1 when an endpoint touches the other segment within
        /// eps, otherwise 0.
        /// </summary>
        public static int SegCrossSeg(CLine u, CLine v) {
            int d1 = Sgn(u * v.a);
            int d2 = Sgn(u * v.b);
            int d3 = Sgn(v * u.a);
            int d4 = Sgn(v * u.b);
            // In two's complement, 1 ^ -1 is -2, and no other pair of Sgn results gives -2. So
            // both segments must have their endpoints strictly on opposite sides of the other.
            // Example: u=(0,0)-(2,0), v=(1,-1)-(1,1) gives -1, 1, 1, -1, so the result is 2.
            if ((d1 ^ d2) == -2 && (d3 ^ d4) == -2)
                return 2;
            // A zero sign marks an endpoint collinear with the other segment; the dot test then
            // checks that it lies between that segment's ends.
            return (d1 == 0 && Sgn(u / v.a) <= 0) ||
                (d2 == 0 && Sgn(u / v.b) <= 0) ||
                (d3 == 0 && Sgn(v / u.a) <= 0) ||
                (d4 == 0 && Sgn(v / u.b) <= 0) ?
                1 : 0;
        }

        public static int SegCrossSeg(CPoint a, CPoint b, CPoint c, CPoint d) {
            CLine u = new CLine(a, b);
            CLine v = new CLine(c, d);
            return SegCrossSeg(u, v);
        }

        public static bool Parallel(CLine u, CLine v) {
            return 0 == Sgn((u.b - u.a) * (v.b - v.a));
        }

        public static bool Parallel(CPoint a, CPoint b, CPoint c, CPoint d) {
            CLine u = new CLine(a, b);
            CLine v = new CLine(c, d);
            return Parallel(u, v);
        }

        /// <summary>
        /// Intersects the infinite lines. a1 and a2 are proportional to the signed distances of u's
        /// endpoints from v. With the segments above, a1=2 and a2=-2 give (1, 0). With parallel
        /// lines a2 equals a1 and the divisor is zero.
        /// </summary>
        public static CPoint CrossPoint(CLine u, CLine v) {
            double a1 = v * u.a;
            double a2 = v * u.b;
            return (u.a * a2 - u.b * a1) / (a2 - a1);
        }

        public static double Distance(CPoint argA, CPoint argB) {
            return System.Math.Sqrt(Sqr(argA.x - argB.x) + Sqr(argA.y - argB.y));
        }

        public static double Distance(double a, double b, double c, double d) {
            return Distance(new CPoint(a, b), new CPoint(c, d));
        }

        /// <summary>
        /// Distance in the horizontal plane; m_fY is ignored.
        /// </summary>
        public static double Distance(FloatVector3 a, FloatVector3 b) {
            return Distance(a.m_fX, a.m_fZ, b.m_fX, b.m_fZ);
        }

        // 求解角BAC大小
        public static float GetAngle(CLine u, CPoint v) {
            // Returns the angle at u.a in degrees, from 0 to 180. Collinear points are decided by
            // the axis signs instead, giving 0 or 180; this also covers v equal to u.a.
            if (u.Direction(v) == 0)
                if ((v.x - u.a.x) * (u.b.x - u.a.x) >= 0 && (v.y - u.a.y) * (u.b.y - u.a.y) >= 0)
                    return 0;
                else
                    return 180;
            // Example: u.a=(0,0), u.b=(1,0), v=(0,1) gives a=√2, b=1, c=1, cosC=0, so the angle is
            // 90.
            double a = Distance(u.b, v);
            double b = Distance(u.a, v);//a,b分别为v到u两点间距离
            double c = Distance(u.a, u.b);
            double cosC = (Sqr(c) + Sqr(b) - Sqr(a)) / (2 * b * c);//用余弦定理求cosC

            return ((float)System.Math.Acos(cosC)) * 180f / PI; //用反余弦函数求C值
        }

        public static double XMult(CPoint p1, CPoint p2, CPoint p0) {
            return (p1.x - p0.x) * (p2.y - p0.y) - (p2.x - p0.x) * (p1.y - p0.y);
        }
        // Judge if point inside convex. Convex was given as n point coords.
        public static bool InsideConvex(CPoint q, int n, CPoint[] p) {
            int k;
            // b[0], b[1] and b[2] stay 1 until q is found on an edge line, to the left of an edge,
            // or to the right of one.
            int[] b = new int[] { 1, 1, 1 };

            // The loop stops once q has been seen on both sides, since q is then outside.
            for (k = 0; k < n && (b[1] | b[2]) != 0; k++)
                b[Sgn012(XMult(p[(k + 1) % n], q, p[k]))] = 0;
            // Works for either winding; a point on an edge gives false.
            return b[0] != 0 && (b[1] | b[2]) != 0;
        }

        /// <summary>
        /// Binary search over the fan of triangles from p[0]. Needs n of at least 3 and
        /// counterclockwise vertices; points on the boundary count as inside.
        /// </summary>
        public static bool InConvexLog(CPoint q, int n, CPoint[] p) {
            int l = 1;
            int r = n - 2;
            int m = -1;

            while (l <= r) {
                // m ends on the last diagonal p[0]→p[mid] that q is not right of, i.e. the wedge
                // that holds q.
                int mid = l + r >> 1;
                CLine temp = new CLine(p[0], p[mid]);
                if (temp.Direction(q) != -1) {
                    m = mid;
                    l = mid + 1;
                } else {
                    r = mid - 1;
                }
            }
            if (m == -1) {
                return false;
            }
            {
                CLine tempA = new CLine(p[0], p[n - 1]);
                // q left of p[0]→p[n-1] lies beyond the last wedge.
                if (tempA.Direction(q) == 1) return false;
                CLine tempB = new CLine(p[m], p[m + 1]);
                // Finally q must not be right of the outer edge of its triangle.
                if (tempB.Direction(q) != -1) return true;
            }
            return false;
        }

        public static float GetAngleByFaceVec(CPoint cVec) {
            // Heading measured from +y: (1, 0) gives 90 and (-1, 0) gives -90. (0, -1) gives -180,
            // because an x within eps of zero takes the negative branch.
            float fAngle = GetAngle(new CLine(0, 0, 0, 1), cVec);
            return (Sgn(cVec.x) <= 0 ? -fAngle : fAngle);
        }

        public static CPoint GetFaceVecByAngle(float fFaceTo) {
            // Inverse of GetAngleByFaceVec: heading θ becomes the standard angle 90 - θ, and the
            // unit vector is (cos, sin) of it. So 90 gives (1, 0) and 0 gives (0, 1).
            fFaceTo = -fFaceTo;
            fFaceTo += 90f;

            fFaceTo = fFaceTo * PI / 180;
            float fSin = (float)System.Math.Cos(fFaceTo);
            float fCos = (float)System.Math.Sin(fFaceTo);
            return new CPoint(fSin, fCos);
        }

        public static float GetJiJiaoByFaceAngle(float fFaceTo) {
            fFaceTo = -fFaceTo;
            fFaceTo += 90f;
            return fFaceTo;
        }

        /// <summary>
        /// Only m_fX and m_fZ of the result are assigned. A cVec shorter than 0.001 normalizes to
        /// zero, which leaves the point where it was.
        /// </summary>
        public static FloatVector3 MoveByVec(FloatVector3 arg, CPoint cVec, float fDis) {
            FloatVector3 ret = new FloatVector3();
            cVec = cVec.Normalized() * fDis;
            ret.m_fX = (float)(arg.m_fX + cVec.x);
            ret.m_fZ = (float)(arg.m_fZ + cVec.y);
            return ret;
        }

        /// <summary>
        /// Steps exactly one unit, since GetFaceVecByAngle returns a unit vector.
        /// </summary>
        public static FloatVector3 MoveByAngle(FloatVector3 arg, float fFaceTo) {
            CPoint aimVec = GetFaceVecByAngle(fFaceTo);
            FloatVector3 ret = new FloatVector3();
            ret.m_fX = (float)(arg.m_fX + aimVec.x);
            ret.m_fZ = (float)(arg.m_fZ + aimVec.y);
            return ret;
        }

        /// <summary>
        /// The direction b - a, as if a were moved to the origin.
        /// </summary>
        public static CPoint MoveLineToOrig(CLine line) {
            CPoint ret = new CPoint();
            ret.x = line.b.x - line.a.x;
            ret.y = line.b.y - line.a.y;
            return ret;
        }

        public static FloatVector3 Point2ToFloatV3(CPoint cp) {
            return new FloatVector3() { m_fX = (float)cp.x, m_fZ = (float)cp.y };
        }

        public static CPoint FloatV3ToPoint2(FloatVector3 cp) {
            return new CPoint(cp.m_fX, cp.m_fZ);
        }
    }
}
