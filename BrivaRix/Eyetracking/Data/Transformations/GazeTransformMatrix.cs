using System;

namespace BrivaRix.Eyetracking.Data.Transformations
{
    /// <summary>
    /// Affine-only variant: no perspective row, so no division by w as in
    /// GazeTransformMatrix.Transform.
    /// </summary>
    public struct GazeTransformMatrix3x2
    {
        // | Mxx Myx Mtx |
        // | Mxy Myy Mty |
        public double Mxx, Myx, Mxy, Myy, MTx, MTy;

        public GazePositionCoordinates Transform(GazePositionCoordinates eyeCoordinates) {
            double x = Mxx * eyeCoordinates.X + Myx * eyeCoordinates.Y + MTx;
            double y = Mxy * eyeCoordinates.X + Myy * eyeCoordinates.Y + MTy;
            return new GazePositionCoordinates(x, y);
        }
    }

    /// <summary>
    /// Row-major 3x3 homogeneous matrix; the parameterless constructor yields identity, which the
    /// interpolating helpers use as the start matrix of the first interval.
    /// </summary>
    public class GazeTransformMatrix
    {
        //| Mxx Myx Mtx |
        //| Mxy Myy Mty |
        //| Mxw Myw Mww |
        private double[] m;

        public GazeTransformMatrix() {
            m = new double[9];
            m[0] = 1.0; m[1] = 0.0; m[2] = 0.0;
            m[3] = 0.0; m[4] = 1.0; m[5] = 0.0;
            m[6] = 0.0; m[7] = 0.0; m[8] = 1.0;
        }

        // elements - values of the transform matrix listed in given order
        // if array contains 9 values for 3x3 matrix
        //   Mxx Myx Mtx Mxy Myy Mty Mxw Myw Mww
        // if contains 6 values for 3x2 matrix
        //   Mxx Myx Mtx Mxy Myy Mty 0 0 1
        // if contains 5 values for 2x2 matrix 
        //   Mxx Myx 0 Mxy Myy 0 0 0 1
        public GazeTransformMatrix(double[] elements) {
            if (elements == null) {
                throw new ArgumentNullException("elements");
            }
            int arraySize = elements.Length;
            switch (arraySize) {

                case 9:
                    // A 9-element array is kept by reference, not copied, so later changes to the
                    // caller's array show through this matrix and the reverse.
                    m = elements;
                    break;
                case 6:
                    m = new double[9];
                    for (int i = 0; i < 6; i++) {
                        m[i] = elements[i];
                    }
                    m[6] = 0.0;
                    m[7] = 0.0;
                    m[8] = 1.0;
                    break;
                // The 5-element form reads only the first four values; elements[4] is ignored.
                case 5:
                    m = new double[9];
                    m[0] = elements[0];
                    m[1] = elements[1];
                    m[2] = 0.0;
                    m[3] = elements[2];
                    m[4] = elements[3];
                    m[5] = 0.0;
                    m[6] = 0.0;
                    m[7] = 0.0;
                    m[8] = 1.0;
                    break;
                default:
                    throw new ArgumentException("Possible matrix sizes are only: 2x2, 3x2 and 3x3");
            }
        }

        #region properties
        /// <summary>
        /// Raw access in row-major order, index 0..8; other indices throw from the array.
        /// </summary>
        public double this[int i] {
            get { return m[i]; }
            set { m[i] = value; }
        }

        public double Mxx {
            get { return m[0]; }
            set { m[0] = value; }
        }
        public double Myx {
            get { return m[1]; }
            set { m[1] = value; }
        }
        public double MTx {
            get { return m[2]; }
            set { m[2] = value; }
        }
        public double Mxy {
            get { return m[3]; }
            set { m[3] = value; }
        }
        public double Myy {
            get { return m[4]; }
            set { m[4] = value; }
        }
        public double MTy {
            get { return m[5]; }
            set { m[5] = value; }
        }
        public double Mxw {
            get { return m[6]; }
            set { m[6] = value; }
        }
        public double Myw {
            get { return m[7]; }
            set { m[7] = value; }
        }
        public double Mww {
            get { return m[8]; }
            set { m[8] = value; }
        }
        #endregion
        // transform eye coordinates to stimuli coordinates using transform matrix
        // | Mxx Myx Mtx | | x |   | x'w|        | x'w/w'|   | x |
        // | Mxy Myy Mty | | y | = | y'w| => x'w/w', y'w/w'=> |   | 
        // | Mxw Myw Mww | | 1 |   |  w | => x, y =  | y |   | y |
        public GazePositionCoordinates Transform(GazePositionCoordinates eyeCoordinates) {
            double xw = m[0] * eyeCoordinates.X + m[1] * eyeCoordinates.Y + m[2];
            double yw = m[3] * eyeCoordinates.X + m[4] * eyeCoordinates.Y + m[5];
            double w = m[6] * eyeCoordinates.X + m[7] * eyeCoordinates.Y + m[8];
            // With the default bottom row 0 0 1, w is 1 and this is a plain affine map; a bottom
            // row giving w = 0 yields infinities or NaN.
            double x = xw / w;
            yw = yw / w;
            return new GazePositionCoordinates(x, yw);
        }

        // determinant
        //| Mxx Myx Mtx |
        //| Mxy Myy Mty |
        //| Mxw Myw Mww | 
        public double Det() {
            return m[0] * (m[4] * m[8] - m[5] * m[7]) - m[1] * (m[3] * m[8] - m[5] * m[6]) + m[2] * (m[3] * m[7] - m[4] * m[6]);
        }

        // inverse matrix
        // _-1                    1     
        // a   =  -------- * adj(a) 
        // ij        det(a)   ij   
        public GazeTransformMatrix Inverse() {
            double det = this.Det();
            // A singular matrix gives det 0, so coeff is infinite and the result holds infinities
            // or NaN; no exception is raised.
            double coeff = 1.0 / det;
            //| Mxx Myx Mtx |     m[0] m[1] m[2]
            //| Mxy Myy Mty |  => m[3] m[4] m[5]
            //| Mxw Myw Mww |     m[6] m[7] m[8]
            //m[i] = coeff * cofact(original_matrix)
            double[] inverted = new double[] { (m[4] * m[8] - m[5] * m[7]) * coeff, (m[2] * m[7] - m[1] * m[8]) * coeff, (m[1] * m[5] - m[2] * m[4]) * coeff,
                                               (m[5] * m[6] - m[3] * m[8]) * coeff, (m[0] * m[8] - m[2] * m[6]) * coeff, (m[2] * m[3] - m[0] * m[5]) * coeff,
                                               (m[3] * m[7] - m[4] * m[6]) * coeff, (m[1] * m[6] - m[0] * m[7]) * coeff, (m[0] * m[4] - m[1] * m[3]) * coeff };
            return new GazeTransformMatrix(inverted);
        }

        public static GazeTransformMatrix Inverse(GazeTransformMatrix matrix) {
            return matrix.Inverse();
        }

        // transpose matrix
        // |Mxx Myx Mtx|T    |Mxx Mxy Mxw|
        // |Mxy Myy Mty|   = |Myx Myy Myw|
        // |Mxw Myw Mww|     |Mtx Mty Mww| 
        public GazeTransformMatrix Transpose() {
            return new GazeTransformMatrix(new double[] { m[0], m[3], m[6], m[1], m[4], m[7], m[2], m[5], m[8] });
        }
        public static GazeTransformMatrix Transpose(GazeTransformMatrix matrix) {
            return matrix.Transpose();
        }

        #region static methods

        // Generate translation matrix
        public static GazeTransformMatrix TranslateMatrix(double Tx, double Ty) {
            return new GazeTransformMatrix { MTx = Tx, MTy = Ty };
        }

        /// <summary>
        /// Element-wise blend: coeff 0 returns matrix1's values, 1 returns matrix2's, 0.25 gives
        /// 0.75*a + 0.25*b per element. Blending elements is not the same as blending the resulting
        /// positions once w differs from 1.
        /// </summary>
        public static GazeTransformMatrix Lerp(double coeff, GazeTransformMatrix matrix1, GazeTransformMatrix matrix2) {
            int arraySize = matrix1.m.Length;
            double[] interpolatedTransformMatrix = new double[arraySize];
            for (int i = 0; i < arraySize; i++) {
                interpolatedTransformMatrix[i] = (1.0 - coeff) * matrix1.m[i] + coeff * matrix2.m[i];
            }
            return new GazeTransformMatrix(interpolatedTransformMatrix);
        }
        #endregion
    }
}
