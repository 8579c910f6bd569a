/*
 * Provides a dense matrix of doubles, stored as jagged row arrays, with elementwise and matrix
 * arithmetic, a 3x3-only determinant and inverse, and three factorizations that build on each
 * other. QR runs the Householder reduction in qRDecomp on a copy of its input, then rebuilds the
 * orthogonal factor from the stored reflection vectors. RQ3 transposes its input, calls QR, and
 * rotates the result so a 3x3 matrix splits into an upper triangular factor times an orthogonal
 * one. SVD bidiagonalizes a copy of its input with Householder steps, diagonalizes it with shifted
 * Givens sweeps, then sorts the singular values in descending order together with their vectors.
 * The operators and the value-returning helpers build a new Matrix, while MakeIdentity, Set,
 * Normalize and the indexers change the receiver in place. The decompositions report failure
 * through the shared static logger and then either throw or return zero with null outputs.
 */
using System;
using System.IO;
using System.Reflection;

using log4net;

namespace AldeVex.VEW.Client
{  
    /// <summary>
    /// Entries are addressed as [row, column] with zero-based indices. The dimensions are set once
    /// by a constructor, and no member changes them afterwards.
    /// </summary>
    public class Matrix
    { 

        /// <summary>
        /// Shared by all instances and by the static decompositions. log4net names it after this
        /// class, and it records warnings when QR or SVD meets a singular, non-converging or
        /// unsortable case, plus debug traces of SVD's phases.
        /// </summary>
        private static readonly ILog mLog = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region member data

        /// <summary>
        /// Every loop in the class takes its bounds from these fields rather than from the arrays'
        /// own lengths, so any row placed in mData must keep mCols entries.
        /// </summary>
        private int mRows, mCols;
        /// <summary>
        /// Public, and also exposed through Data and the single-index indexer, so callers hold
        /// references to the same row arrays that the class writes into.
        /// </summary>
        public double[][] mData;

        // for truncating the svd iterations so we don't wait forever
        private const int mMaxNumOfSVDIterations = 29;

        #endregion


        #region constructors and accessors
        /// <summary>
        /// Creates a 3x3 zero matrix; RQ3 relies on this size for its Q3_2 workspace.
        /// </summary>
        public Matrix() {
            mRows = 3;
            mCols = 3;
            mData = new double[mRows][];
            for (int i=0; i<mRows; i++) {
                mData[i] = new double[mCols];
            }
        }

        /// <summary>
        /// Copies each row, so later changes to data do not reach this matrix. The column count
        /// comes from the first row, and every other row must match it or ArgumentException is
        /// thrown. An empty outer array fails at data[0] with an index error before that check
        /// runs.
        /// </summary>
        public Matrix(double[][] data) {
            // just duplicate the data
            mRows = data.Length;
            mCols = data[0].Length;
            mData = new double[mRows][];
            for (int i=0; i<mRows; i++) {
                if (data[i].Length != mCols) {
                    throw new ArgumentException();
                }
                mData[i] = new double[mCols];
                data[i].CopyTo(mData[i],0);
            }
        }

        /// <summary>
        /// Allocates a rows by cols matrix of zeros. Every arithmetic result and every
        /// decomposition workspace is created through this constructor.
        /// </summary>
        public Matrix(int rows, int cols) {
            mRows = rows;
            mCols = cols;
            mData = new double[mRows][];
            for (int i=0; i<mRows; i++) {
                mData[i] = new double[mCols];
            }
        }

        /// <summary>
        /// Fills the matrix row by row from a flat array whose length must be exactly rows*cols.
        /// For rows 2, cols 3 and data {1,2,3,4,5,6}, row 0 is {1,2,3} and row 1 is {4,5,6}.
        /// </summary>
        public Matrix(int rows, int cols, double[] data) {
            mRows = rows;
            mCols = cols;

            if (data.Length != (rows*cols)) {
                throw new ArgumentException("Matrix ctor: data doesn't have enough info for given size");
            }

            mData = new double[mRows][];
            int k=0;
            for (int i=0; i<mRows; i++) {
                mData[i] = new double[mCols];
                for (int j=0; j<mCols; j++) {
                    mData[i][j] = data[k];
                    k++;
                }
            }
        }

        public int Rows
        {
            get {return mRows;}
        }
        public int Columns
        {
            get {return mCols;}
        }
        /// <summary>
        /// Returns the live jagged array, not a copy. SVD passes it to the copying constructor to
        /// get its own working matrix.
        /// </summary>
        public double[][] Data
        {
            get {return mData;}
        }
        public double this[int i, int j] {
            get {return mData[i][j];}
            set {mData[i][j] = value;}
        }
        /// <summary>
        /// Returns the live row array, so writing into it changes this matrix.
        /// </summary>
        public double[] this[int i] {
            get {return mData[i];}
        }

        #endregion

        #region helper functions

        /// <summary>
        /// Bounds are inclusive at both ends, so the result is (bottom-top+1) by (right-left+1).
        /// Extract(0,0,0,2) gives the first row as a 1x3 matrix, and Extract(0,n-1,0,0) gives the
        /// first column as an nx1 matrix. Indices are checked only by the array accesses
        /// themselves.
        /// </summary>
        public Matrix Extract(int top, int bottom, int left, int right) {
            // create a smaller matrix consisting of the block in the original
            // that falls between the specified top/bottom left/right parameters
            Matrix m = new Matrix(bottom-top+1, right-left+1);
            for (int i=top; i<=bottom; i++) {
                for (int j=left; j<=right; j++) {
                    m[i-top,j-left] = mData[i][j];
                }
            }
            return m;
        }


        /// <summary>
        /// Copies every entry into a fresh matrix. QR uses it so that the in-place reduction does
        /// not overwrite the caller's input.
        /// </summary>
        public Matrix Clone() {
            Matrix m = new Matrix(mRows, mCols);
            for (int i=0; i<mRows; i++) {
                for (int j=0; j<mCols; j++) {
                    m[i,j] = mData[i][j];
                }
            }
            return m;
        }

        /// <summary>
        /// Overwrites the matrix in place and accepts only square matrices.
        /// </summary>
        public void MakeIdentity() {
            // create the identity matrix
            if (mRows != mCols) {
                throw new ArgumentException("Matrix Identity: not square!");
            }

            for (int i=0; i<mRows; i++) {
                for (int j=0; j<mCols; j++) {
                    if (i == j) {
                        mData[i][j] = 1.0;
                    } else {
                        mData[i][j] = 0.0;
                    }
                }
            }
        }


        /// <summary>
        /// Overwrites every entry in place. QR uses Set(0.0) to clear its workspaces between
        /// iterations.
        /// </summary>
        public void Set(double valueIn) {
            for (int i=0; i<mRows; i++) {
                for (int j=0; j<mCols; j++) {
                    mData[i][j] = valueIn;
                }
            }
        }


        /// <summary>
        /// Expands the 3x3 determinant by the diagonal rule: the three down-right products minus
        /// the three up-right products. For the identity only mData[0][0]*mData[1][1]*mData[2][2]
        /// is nonzero, giving 1.
        /// </summary>
        public double Determinant() {
            if (mRows != 3 || mCols != 3) {
                throw new ArgumentException("Determinant: only implemented for 3x3 right now");
            }
            return mData[0][1] * mData[1][2] * mData[2][0] + mData[0][2] * mData[1][0] * mData[2][1] + mData[0][0] * mData[1][1] * mData[2][2] -
              (mData[0][2] * mData[1][1] * mData[2][0] + mData[0][0]*mData[1][2]*mData[2][1] + mData[0][1]*mData[1][0]*mData[2][2]);
        }

        /// <summary>
        /// Prints each entry with four decimals and a trailing space, and ends each row with a
        /// newline. SVD logs its input in this form at debug level.
        /// </summary>
        public override string ToString() {
            // override to make the matrix printing prettier
            StringWriter sw = new StringWriter();
            for (int i=0; i<mRows; i++) {
                for (int j=0; j<mCols; j++) {
                    sw.Write( "{0:F4} ", mData[i][j]);
                }
                sw.Write("\n");
            }
            return sw.ToString();
        }

        #endregion


        #region arithmetic functions

        public Matrix Abs() {
            Matrix res = new Matrix(mRows, mCols);
            for (int i=0; i<mRows; i++) {
                for (int j=0; j<mCols; j++) {
                    res[i,j] = Math.Abs(mData[i][j]);
                }
            }
            return res;
        }

        /// <summary>
        /// Computes the adjugate divided by the determinant, which is written out term by term and
        /// has the same value Determinant returns. Only 3x3 input is accepted. A zero determinant
        /// raises no exception here: the double divisions produce infinities or NaN.
        /// </summary>
        public Matrix Inverse() {
            if (mRows != mCols) {
                throw new ArgumentException("Matrix Inverse: not square, not implemented yet!");
            }
            if (mRows != 3) {
                throw new ArgumentException("Matrix Inverse: not 3x3, not implemented yet!");
            }
            Matrix m = new Matrix(mRows, mCols);
            double det = -mData[0][2]*mData[1][1]*mData[2][0] + mData[0][1]*mData[1][2]*mData[2][0] +
                                mData[0][2]*mData[1][0]*mData[2][1] - mData[0][0]*mData[1][2]*mData[2][1] -
                                    mData[0][1]*mData[1][0]*mData[2][2] + mData[0][0]*mData[1][1]*mData[2][2];
            m[0,0] = (-mData[1][2]*mData[2][1] + mData[1][1]*mData[2][2]) / det;
            m[0,1] = ( mData[0][2]*mData[2][1] - mData[0][1]*mData[2][2]) / det;
            m[0,2] = (-mData[0][2]*mData[1][1] + mData[0][1]*mData[1][2]) / det;
            m[1,0] = ( mData[1][2]*mData[2][0] - mData[1][0]*mData[2][2]) / det;
            m[1,1] = (-mData[0][2]*mData[2][0] + mData[0][0]*mData[2][2]) / det;
            m[1,2] = ( mData[0][2]*mData[1][0] - mData[0][0]*mData[1][2]) / det;
            m[2,0] = (-mData[1][1]*mData[2][0] + mData[1][0]*mData[2][1]) / det;
            m[2,1] = ( mData[0][1]*mData[2][0] - mData[0][0]*mData[2][1]) / det;
            m[2,2] = (-mData[0][1]*mData[1][0] + mData[0][0]*mData[1][1]) / det;
            return m;
        }


        /// <summary>
        /// Builds a new cols by rows matrix. RQ3 uses it both to move between the QR and RQ forms
        /// and to turn extracted rows into the column vectors that Cross needs.
        /// </summary>
        public Matrix Transpose() {
            Matrix m = new Matrix(mCols, mRows);
            for (int i=0; i<mRows; i++) {
                for (int j=0; j<mCols; j++) {
                    m[j,i] = mData[i][j];
                }
            }
            return m;
        }

        /// <summary>
        /// Divides every entry by the bottom-right entry, which is read from the unchanged source.
        /// For the column (4, 6, 2) the result is (2, 3, 1). A zero in that corner gives infinities
        /// or NaN.
        /// </summary>
        public Matrix HomogeneousNorm() {
            // divides through by the last element in the matrix
            Matrix m = new Matrix(mRows, mCols);
            for (int i=0; i<mRows; i++) {
                for (int j=0; j<mCols; j++) {
                    m[i,j] = mData[i][j] / mData[mRows-1][mCols-1];
                }
            }
            return m;
        }

        /// <summary>
        /// Works in place on a 1xn or nx1 matrix, and anything else throws; a 1x1 matrix takes the
        /// row branch. sum / sqrt(sum) equals sqrt(sum), the Euclidean length. For (3, 4), sum goes
        /// from 25 to 5 and the vector becomes (0.6, 0.8). A zero vector gives 0/0 and turns every
        /// entry into NaN.
        /// </summary>
        public void Normalize() {
            // divides by the norm to create a normalized version
            //  you can only normalize a vector
            if (mRows == 1) {
                double sum = 0.0;
                for (int j=0; j<mCols; j++) {
                    sum += mData[0][j] * mData[0][j];
                }
                sum /= Math.Sqrt(sum);
                for (int j=0; j<mCols; j++) {
                    mData[0][j] = mData[0][j] / sum;
                }
                return;
            }
            if (mCols == 1) {
                double sum = 0.0;
                for (int i=0; i<mRows; i++) {
                    sum += mData[i][0] * mData[i][0];
                }
                sum /= Math.Sqrt(sum);
                for (int i=0; i<mRows; i++) {
                    mData[i][0] = mData[i][0] / sum;
                }
                return;
            }
            throw new ArgumentException("Matrix norm: not implemented for non-vectors!");
        }

        /// <summary>
        /// Returns a x b for two 3x1 column vectors, writing each component as the 2x2 minor of the
        /// other two coordinates. For a = (1,0,0) and b = (0,1,0) the result is (0,0,1).
        /// </summary>
        public static Matrix Cross(Matrix a, Matrix b) {
            if (a.Columns!=1 || a.Rows!=3 || b.Columns!=1 || b.Rows!=3) {
                throw new ArgumentException("Cross: a and b must be 3x1 vectors.");
            }
            Matrix result = new Matrix(3,1);
            result[0,0] = -b[1,0] * a[2,0] + a[1,0] * b[2,0];
            result[1,0] = b[0,0] * a[2,0] - a[0,0] * b[2,0];
            result[2,0] = -b[0,0] * a[1,0] + a[0,0] * b[1,0];
            return result;
        }

        /// <summary>
        /// Column vectors of lengths n and m give the n by m matrix of products a[i]*b[j]; row
        /// vectors are handled the same way along their columns. A pair of 1x1 matrices matches the
        /// first branch, and a row paired with a column throws. QR uses this to build v times v
        /// transposed.
        /// </summary>
        public static Matrix Outer(Matrix a, Matrix b) {
            Matrix res;
            if (a.Columns==1 && b.Columns==1) {
                // given two column vectors, compute the outer product
                res = new Matrix(a.Rows, b.Rows);
                for (int i=0; i<a.Rows; i++) {
                    for (int j=0; j<b.Rows; j++) {
                        res[i,j] = a[i,0] * b[j,0];
                    }
                }
            } else if (a.Rows==1 && b.Rows==1) {
                // given two row vectors, compute the outer product
                res = new Matrix(a.Columns, b.Columns);
                for (int i=0; i<a.Columns; i++) {
                    for (int j=0; j<b.Columns; j++) {
                        res[i,j] = a[0,i] * b[0,j];
                    }
                }
            } else {
                throw new ArgumentException("Outer: a and b must both be row or col vectors.");
            }
            return res;
        }


        /// <summary>
        /// Both operands must have identical shape. The sum is a new matrix and neither input
        /// changes.
        /// </summary>
        public static Matrix operator +(Matrix a, Matrix b) {
            if (a.Rows!=b.Rows || a.Columns!=b.Columns) {
                throw new ArgumentException("Matrix b's size doesn't match a's");
            }
            Matrix res = new Matrix(a.Rows, a.Columns);
            for (int i=0; i<a.Rows; i++) {
                for (int j=0; j<a.Columns; j++) {
                    res[i,j] = a[i,j] + b[i,j];
                }
            }
            return res;
        }

        public static Matrix operator +(Matrix a, double b) {
            Matrix res = new Matrix(a.Rows, a.Columns);
            for (int i=0; i<a.Rows; i++) {
                for (int j=0; j<a.Columns; j++) {
                    res[i,j] = a[i,j] + b;
                }
            }
            return res;
        }

        /// <summary>
        /// Gives the same result as operator +, but stores a newly allocated matrix in c. Whatever
        /// c referred to before is therefore never written to.
        /// </summary>
        public static void Add(Matrix a, Matrix b, out Matrix c) {
            if (a.Rows != b.Rows || a.Columns != b.Columns) {
                throw new ArgumentException("Matrix b's size doesn't match a's");
            }

            c = new Matrix(a.Rows, a.Columns);
            for (int i=0; i<a.Rows; i++) {
                for (int j=0; j<a.Columns; j++) {
                    c[i,j] = a[i,j] + b[i,j];
                }
            }
        }

        public static Matrix operator -(Matrix a, Matrix b) {
            if (a.Rows!=b.Rows || a.Columns!=b.Columns) {
                throw new ArgumentException("Matrix b's size doesn't match a's");
            }
            Matrix res = new Matrix(a.Rows, a.Columns);
            for (int i=0; i<a.Rows; i++) {
                for (int j=0; j<a.Columns; j++) {
                    res[i,j] = a[i,j] - b[i,j];
                }
            }
            return res;
        }

        public static void Subtract(Matrix a, Matrix b, out Matrix c) {
            if (a.Rows != b.Rows || a.Columns != b.Columns) {
                throw new ArgumentException("Matrix b's size doesn't match a's");
            }

            c = new Matrix(a.Rows, a.Columns);
            for (int i=0; i<a.Rows; i++) {
                for (int j=0; j<a.Columns; j++) {
                    c[i,j] = a[i,j] - b[i,j];
                }
            }
        }

        /// <summary>
        /// Computes the row-by-column product, where res[i,j] is the sum of a[i,k]*b[k,j] over k. A
        /// 2x3 times a 3x4 gives a 2x4 result. Mismatched inner sizes throw before anything is
        /// allocated.
        /// </summary>
        public static Matrix operator *(Matrix a, Matrix b) {
            if (a.Columns != b.Rows) {
                throw new ArgumentException("Matrix Multiply, a.cols != b.rows");
            }

            Matrix res = new Matrix(a.Rows, b.Columns);
            for (int i=0; i<a.Rows; i++) {
                for (int j=0; j<b.Columns; j++) {
                    res[i,j] = 0.0;
                    // do (row X col)
                    for (int k=0; k<a.Columns; k++) {
                        res[i,j] = res[i,j] + a[i,k] * b[k,j];
                    } 
                }
            }

            return res;
        }

        /// <summary>
        /// Gives the same product as operator *, delivered through c as a newly allocated matrix.
        /// QR calls it with Qt and X, so Y receives the product while both inputs stay unchanged.
        /// </summary>
        public static void Multiply(Matrix a, Matrix b, out Matrix c) {
            if (a.Columns != b.Rows) {
                throw new ArgumentException("Matrix Multiply, a.cols != b.rows");
            }

            c = new Matrix(a.Rows, b.Columns);
            for (int i=0; i<a.Rows; i++) {
                for (int j=0; j<b.Columns; j++) {
                    c[i,j] = 0.0;
                    // do (row X col)
                    for (int k=0; k<a.Columns; k++) {
                        c[i,j] = c[i,j] + a[i,k] * b[k,j];
                    } 
                }
            }
        }

        public static Matrix operator *(Matrix a, double b) {
            Matrix res = new Matrix(a.Rows, a.Columns);
            for (int i=0; i<a.Rows; i++) {
                for (int j=0; j<a.Columns; j++) {
                    res[i,j] = a[i,j] * b;
                }
            }
            return res;
        }

        /// <summary>
        /// Gives the same scaled copy as the other operand order, so scalar multiplication works
        /// from either side.
        /// </summary>
        public static Matrix operator *(double b, Matrix a) {
            Matrix res = new Matrix(a.Rows, a.Columns);
            for (int i=0; i<a.Rows; i++) {
                for (int j=0; j<a.Columns; j++) {
                    res[i,j] = a[i,j] * b;
                }
            }
            return res;
        }

        #endregion


        #region QR decomposition
        /// <summary>
        /// Householder-reduces the square matrix a in place, one column k at a time for k below
        /// dim-1. On return, the entries of a on and below the diagonal hold the reflection vectors
        /// v_k, and the entries above it hold R's off-diagonal part. c[k] holds the factor that
        /// makes each reflection I - v v^T / c[k], and d holds R's diagonal. Returns false on a
        /// zero column or a zero last pivot, but still finishes the reduction.
        /// </summary>
        public static bool qRDecomp(ref Matrix a, out Matrix c, out Matrix d) {
            int dim = a.Columns;
            // a is modified so that it will be the mxn matrix that is the upper left
            // portion of the copmleted input matrix
            c = new Matrix(dim,1);
            d = new Matrix(dim,1);
            int i,j,k;
            bool isSing = false;
            double scale=0.0, sigma=0.0, sum=0.0, tau=0.0;

            for (k=0; k<dim-1; k++) {
                // compute 1st vector of reflection
                scale = 0.0;
                // scale is the largest magnitude at or below the diagonal in column k. Dividing by
                // it keeps the squares formed next within a moderate range, and a reflection is
                // unchanged by rescaling its vector.
                for (i=k; i<dim; i++) {
                    scale = Math.Max(scale, Math.Abs(a[i,k]));
                }
                if (scale == 0.0) {
                    // bail
                    mLog.Warn( "matrixQRDecomp: found singularity at " + k + "," + i);
                    isSing = true;
                    c[k,0] = 0.0;
                    d[k,0] = 0.0;
                } else {

                    //then get outer product of the first term for the reflection step
                    for (i=k; i<dim; i++) {
                         a[i,k] = a[i,k] / scale;
                    }
                    sum = 0.0;
                    for (i=k; i<dim; i++) {
                        sum += Math.Pow(a[i,k], 2);
                    }
                    // find sigma
                    if (a[k,k] >= 0) {
                        sigma = Math.Abs(Math.Sqrt(sum));
                    } else {
                        sigma = -Math.Abs(Math.Sqrt(sum)); 
                    } 
                    a[k,k] = a[k,k] + sigma;
                    c[k,0] = sigma * a[k,k];
                    d[k,0] = -scale * sigma;
                    // Applies the reflection to each remaining column: tau is v dotted with the
                    // column, divided by c[k], and the column then loses tau*v.
                    for (j=k+1; j<dim; j++) {
                        sum = 0.0;
                        for (i=k; i<dim; i++) {
                            sum += a[i,k] * a[i,j];
                        }
                        tau = sum / c[k,0];
                        for (i=k; i<dim; i++) {
                            a[i,j] = a[i,j] - tau*a[i,k];
                        }
                    }
                }  
            }
            
            // The last column gets no reflection, so its diagonal entry is taken directly. A zero
            // there also marks the matrix as singular.
            d[dim-1,0] = a[dim-1,dim-1];
            if (d[dim-1,0] == 0.0) {
                isSing = true;
            }
            if (isSing) {
                mLog.Warn( "matrixQRDecomp: encountered singularity, but still fininished");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requires a square matrix of at least 2x2, because C[0,0] is read directly, and a
        /// singular input throws. Q is built as the product H0*H1*...*H(n-2) of the stored
        /// reflections I - v v^T / C[k], which is the order that makes Q times R reproduce a. R is
        /// the reduced copy with its diagonal replaced by D and everything below the diagonal
        /// cleared, since those slots held the reflection vectors.
        /// </summary>
        public static void QR(Matrix a, out Matrix Q, out Matrix R) {
            // a is the matrix we are trying to get the QR decomp of
            // Q is a matrix of left orthogonal rows
            // R is and upper triangular matrix
            // these are all output parameters

            int n = a.Columns;
            Matrix C, D;
            Matrix I = new Matrix(n,n);
            R = a.Clone();
            if (!qRDecomp(ref R, out C, out D)) {
                throw new ArgumentException("QR: Singular matrix in matrixQRDecomp.");
            }
            I.MakeIdentity();
            int i, k;
            // The first reflection vector is column 0 of the reduced copy across rows 0 to n-1, so
            // it needs no zero padding.
            Matrix v = R.Extract(0,n-1,0,0);
            Matrix P = Outer(v, v);
            P = P * (1.0/C[0,0]);
            Matrix Qt = I - P; 
            P.Set(0.0);
            Matrix X = new Matrix(n,n);
            Matrix Y = new Matrix(n,n);

            // Each later vector v_k keeps rows k..n-1 of column k with zeros above, so its
            // reflection leaves the first k coordinates alone. Multiplying Qt by it on the right
            // accumulates the product in the order the reflections were applied.
            for (k=1; k<n-1; k++) {
                for (i=0; i<k; i++) {
                    v[i,0] = 0.0;
                }
                for (i=k; i<n; i++) {
                    v[i,0] = R[i,k];
                }
                P = Outer(v, v);
                P = P * (1.0/C[k,0]);
                Subtract(I, P, out X);
                Multiply(Qt, X, out Y);
                Qt = Y.Clone();
                X.Set(0.0);
                P.Set(0.0);
            }
            Q = Qt.Clone();

            // Takes the diagonal from D, including D[n-1], which qRDecomp copied from the last
            // diagonal entry.
            for (k=0; k<n; k++) {
                R[k,k] = D[k,0];
            }
            for (i=0; i<n; i++) {
                for (k=0; k<i; k++) {
                    R[i,k] = 0.0;
                }
            }
        }

        /// <summary>
        /// Accepts only 3x3 input, since Extract reads column 2 and the Q3_2 workspace comes from
        /// the default 3x3 constructor. The QR of the transpose gives aT = Q1 R1. So a = R2 Q2,
        /// where R2 is R1 transposed and lower triangular, and Q2 is orthogonal.
        /// </summary>
        public static void RQ3(Matrix a, out Matrix R, out Matrix Q) {
            // specialized version for working with objects
            // a is the input matrix that we want to find the RQ factorization of
            // R - output upper triangular matrix
            // Q - output orthogonal matrix
            
            Matrix aT = a.Transpose();
            Matrix R1, Q1;
            QR(aT, out Q1, out R1);

            // R1 is upper triangular and Q1 is orthogonal
            Matrix R2 = R1.Transpose();
            Matrix Q2 = Q1.Transpose();
            Matrix R2_x = R2.Extract(0,0,0,2);
            Matrix R2_y = R2.Extract(1,1,0,2);
            Matrix R2_z = R2.Extract(2,2,0,2);
            Matrix R2_xT = R2_x.Transpose();
            Matrix R2_yT = R2_y.Transpose();
            Matrix R2_zT = R2_z.Transpose();

            // z is the unit normal to the last two rows of R2, y is the unit vector orthogonal to
            // both z and the last row, and x = z cross y completes an orthonormal set. With Q3's
            // columns being z, y and x, row 2 of R2*Q3 is zero in columns 0 and 1 and row 1 is
            // zero in column 0, so R comes out upper triangular.
            Matrix z_vec = Cross(R2_yT, R2_zT);
            z_vec.Normalize();
            Matrix y_vec = Cross(z_vec, R2_zT);
            y_vec.Normalize();
            Matrix x_vec = Cross(z_vec, y_vec);

            Matrix Q3_2 = new Matrix();
            for (int i=0; i<3; i++) {
                Q3_2[0,i] = z_vec[i,0];
                Q3_2[1,i] = y_vec[i,0];
                Q3_2[2,i] = x_vec[i,0];
            }
            Matrix Q3 = Q3_2.Transpose();

            // Q3 times Q3_2 is the identity because Q3_2 is the transpose of the orthonormal Q3.
            // So R*Q equals R2*Q3*Q3_2*Q2 = R2*Q2 = a.
            R = R2 * Q3;
            Q = Q3_2 * Q2;
        }

        #endregion


        #region SVD decomposition


        /// <summary>
        /// Swaps two columns in place. The return value is always 1, and SVD ignores it.
        /// </summary>
        private static int MyColumnSwap(ref Matrix a, int i, int j) {
            // exchange columns i and j in a
            int rows = a.Rows;
            for (int k=0; k<rows; k++) {
                double temp = a[k,j];
                a[k,j] = a[k,i];
                a[k,i] = temp;
            }
            return 1;
        }

        /// <summary>
        /// Returns sqrt(a*a + b*b) by factoring out the larger magnitude, so the squared ratio is
        /// at most 1 and the squares of large inputs are never formed. For (3, 4): temp = 0.75 and
        /// 4*sqrt(1.5625) = 5. When both inputs are zero it returns 0 instead of dividing by zero.
        /// </summary>
        private static double MyPythag(double a, double b) {
            double absa = Math.Abs(a);
            double absb = Math.Abs(b);
            double temp;
            if (absa > absb) {
                temp = absb/absa;
                return absa * Math.Sqrt(1.0 + temp*temp); 
            } else if (absb != 0){
                temp = absa/absb;
                return absb * Math.Sqrt(1.0 + (temp*temp));
            } else {
                return 0.0; 
            }
        }

        /// <summary>
        /// Returns the magnitude of a with the sign of b, treating b = 0 as positive: MySign(-2, 0)
        /// is 2 and MySign(2, -1) is -2.
        /// </summary>
        private static double MySign(double a, double b) {
            if (b >= 0) {
                return Math.Abs(a);
            } else {
                return -Math.Abs(a);
            }
        }

        /// <summary>
        /// Factors in_mat (M rows, N columns, M &gt;= N) as a * diag(d) * v transposed. a becomes
        /// the MxN left singular vectors, d an NxN diagonal of singular values in descending order,
        /// and v the NxN right singular vectors. The work runs in four passes and a sort:
        /// bidiagonalize, accumulate the right transforms into v, accumulate the left ones into a,
        /// then diagonalize. Returns 1 on success; wider-than-tall input, non-convergence or
        /// sort-stack overflow return 0 with null outputs.
        /// </summary>
        public static int SVD(Matrix in_mat, out Matrix a, out Matrix d, out Matrix v) {
			mLog.Debug("in_mat = " + in_mat.ToString());
            int flag,i,its,j,jj,k;
            double c, f, h, s, x, y, z, tempdbl;

            double g = 0.0;
            double anorm = 0.0;
            double scale = 0.0;

            int l = 0;
            int nm = 0;

            int N = in_mat.Columns;
            int M = in_mat.Rows;
            if (M < N) {
                mLog.Warn( "SVD: You must augment A with extra zero rows " + M + "H x" + N + "W");
                a = null;
                d = null;
                v = null;
                return 0;
            }
            // Works on a copy, so in_mat is left unchanged.
            a = new Matrix(in_mat.Data);
            d = new Matrix(N,N);
            v = new Matrix(N,N);

            // The bidiagonal form lives in these two vectors. diag[i] is the main diagonal, and
            // superDiag[i] is the entry just above it in column i, with superDiag[0] left at zero.
            Matrix superDiag = new Matrix(N, 1);
            Matrix diag = new Matrix(N, 1);

			mLog.Debug("  -- entering outer loop");
            // Pass one: for each i, a left Householder reflection zeroes column i below the
            // diagonal, then a right one zeroes row i beyond the superdiagonal. Each reflection
            // divides its vector by the sum of magnitudes first and multiplies it back afterwards.
            // The reflection vectors stay in a for passes two and three.
            for (i = 0; i < N; i++) {
                l=i+2;
                // superDiag[i] takes the g and scale left by row i-1's right reflection. On the
                // first pass both are zero, which is why superDiag[0] is zero.
                superDiag[i,0] = scale*g;
                g=s=scale=0.0;
                if (i < M) {
                    for (k=i; k<M; k++) {
                        scale += Math.Abs(a[k,i]);
                    }
                    if (scale != 0.0) {
                        for (k=i; k<M; k++) {
                            a[k,i] = a[k,i] / scale;
                            s += a[k,i] * a[k,i];
                        }
                        f = a[i,i];
                        // g gets the sign opposite to f, so that f - g adds magnitudes. For column
                        // (3, 4), scale is 7, s is 25/49 and g is -5/7, so diag[i] becomes scale*g
                        // = -5.
                        g = -MySign(Math.Sqrt(s), f);
                        h = f*g - s;
                        a[i,i] = f - g;
                        for (j=l-1; j<N; j++) {
                            s = 0.0;
                            for (k=i; k<M;k++) {
                                s += a[k,i] * a[k,j];
                            }
                            f = s / h;
                            for (k=i; k<M; k++) {
                                a[k,j] = a[k,j] + f * a[k,i];
                            }
                        }
                        for (k=i; k<M; k++) {
                            a[k,i] = a[k,i] * scale;
                        }
                    }
                }
               
                diag[i,0] = scale * g;
                g=s=scale=0.0;
                // The right reflection is skipped on the last column, where nothing lies to the
                // right of the superdiagonal.
                if (i+1<=M && i+1!=N)   {
                    for (k=l-1; k<N; k++) {
                        scale += Math.Abs(a[i,k]);
                    }
                    if (scale != 0.0) {
                        for (k=l-1; k<N; k++) {
                            a[i,k] = a[i,k]/scale;
                            s += a[i,k] * a[i,k];
                        }
                        f = a[i,l-1];
                        g = -MySign(Math.Sqrt(s),f);
                        h = f*g-s;
                        a[i,l-1] = f - g;
                        // superDiag temporarily holds this row's scaled reflection vector. Those
                        // slots are overwritten with real superdiagonal values on later passes of
                        // this loop.
                        for (k=l-1; k<N; k++) {
                            superDiag[k,0] = a[i,k]/h;
                        }
                        for (j=l-1; j<M; j++) {
                            s = 0.0;
                            for (k=l-1; k<N; k++) {
                                s +=a[j,k]*a[i,k];
                            }
                            for (k=l-1; k<N; k++) {
                                a[j,k] = a[j,k] + s * superDiag[k,0];
                            }
                        }
                        for (k=l-1; k<N; k++) {
                            a[i,k] = a[i,k] * scale;
                        }
                    }
                }
                // anorm ends as the largest |diag| + |superDiag| over all rows. Pass four uses it
                // as the yardstick for treating an entry as negligible.
                anorm = Math.Max(anorm, (Math.Abs(superDiag[i,0]) + Math.Abs(diag[i,0])));
            }

			mLog.Debug("  -- entering second outer loop");
            // Pass two builds v from the right reflections, last row first, starting from the
            // identity in the bottom-right corner. g and l carry over from the end of pass one and
            // from the previous step of this loop.
            for (i=N-1; i>=0; i--) {
                if (i < N-1) {
                    if (g != 0.0) {
                        for (j=l; j<N; j++) {
                            v[j,i] = (a[i,j] / a[i,l])/g;
                        }
                        for (j=l; j<N; j++) {
                            s = 0.0;
                            for (k=l; k<N; k++) {
                                s += a[i,k] * v[k,j];
                            }
                            for (k=l; k<N; k++) {
                                v[k,j] = v[k,j] + s * v[k,i];
                            }
                        }
                    }
                    for (j=l; j<N; j++) {
                        v[i,j] = v[j,i] = 0.0;
                    }
                }
                v[i,i] = 1.0;
                g = superDiag[i,0];
                l = i;
            }

			mLog.Debug("  -- entering third outer loop");
            // Pass three turns a, in place, into the left singular vectors by applying the stored
            // left reflections in reverse. A column whose diagonal entry is zero is cleared and
            // then gets 1 on its diagonal.
            for (i=Math.Min(M,N)-1; i>=0; i--) {
                l = i+1;
                g = diag[i,0];
                for (j=l; j<N; j++) {
                    a[i,j]=0.0;
                }
                if (g != 0.0) {
                    g = 1.0/g;
                    for (j=l; j<N; j++) {
                        s = 0.0;
                        for (k=l; k<M; k++) {
                            s += a[k,i]*a[k,j];
                        }
                        f = (s/a[i,i])*g;
                        for (k=i; k<M; k++) {
                            a[k,j] = a[k,j] + f * a[k,i];
                        }
                    }
                    for (j=i; j<M; j++) {
                        a[j,i] = a[j,i]*g;
                    }
                } else {
                    for (j=i; j<M; j++) {
                        a[j,i] = 0.0;
                    }
                }
                a[i,i] = a[i,i] + 1.0; 
            }

			mLog.Debug("  -- entering fourth outer loop");
            // form magic with diagonalization of the bidiagonal form
            for (k=N-1; k>=0; k--) {
                for (its=0; its<=mMaxNumOfSVDIterations; its++) {
                    flag=1;
                    for (l=k;l>=0;l--) {
                        nm=l-1;
                        // An entry counts as zero when adding it to anorm leaves anorm unchanged;
                        // with anorm 1.0, a value of 1e-17 passes. superDiag[0] is always zero, so the
                        // scan stops at l = 0 before diag[nm] is read with nm = -1.
                        if ((Math.Abs(superDiag[l,0])+anorm) == anorm) {
                            flag=0;
                            break;
                        }
                        if ((Math.Abs(diag[nm,0])+anorm)==anorm) {
                            break;
                        }
                    }
                    // flag stays 1 only when the scan stopped on a negligible diagonal entry
                    // diag[nm]. Givens rotations then zero the superdiagonal from l to k so the
                    // matrix splits there, and the same rotations are applied to the columns of a.
                    if (flag != 0) {
                        // Starting with c = 0 and s = 1 makes the first f equal superDiag[l]
                        // itself. Each rotation then folds that entry into diag[i] through their
                        // hypotenuse.
                        c=0.0;
                        s=1.0;
                        for (i = l; i < k+1; i++) {
                            f=s*superDiag[i,0];
                            superDiag[i,0]=c*superDiag[i,0];
                            if ((Math.Abs(f)+anorm) == anorm) {
                                break;
                            }
                            g = diag[i,0];
                            h = MyPythag(f, g);
                            diag[i,0]=h;
                            h=1.0/h;
                            c = g*h;
                            s = -f*h;
                            // Applies the same rotation to columns nm and i of a, the left
                            // vectors.
                            for (j=0; j<M; j++) {
                                y=a[j,nm];
                                z=a[j,i];
                                a[j,nm] = y*c+z*s;
                                a[j,i] = z*c-y*s;
                            }
                        }
                    }
                    z=diag[k,0];
                    // l == k means diag[k] has split off and is converged. A negative value is made
                    // positive by flipping the matching column of v, so every singular value comes
                    // out nonnegative.
                    if (l == k) {
                        if (z < 0.0) {
                            diag[k,0] = -z;
                            for (j=0; j<N; j++) {
                                v[j,k] = -v[j,k];
                            }
                        }

				        break;
                    }
                    // When the counter reaches one less than the constant, the outputs are set to
                    // null and 0 is returned.
                    if (its==mMaxNumOfSVDIterations-1) {
                        mLog.Warn( "SVD: No convergence in " + (mMaxNumOfSVDIterations+1) + " SVDCMP iterations");
                        a = null;
                        d = null;
                        v = null;
                        return 0;
                    }

                    // Chooses the shift from the trailing 2x2 block of the bidiagonal, with y and
                    // z on the diagonal and g and h above it. It then turns the shift into the
                    // first rotation's input f, measured relative to x = diag[l].
                    x=diag[l,0];
                    nm=k-1;
                    y=diag[nm,0];
                    g=superDiag[nm,0];
                    h=superDiag[k,0];
                    f=((y-z)*(y+z)+(g-h)*(g+h))/(2.0*h*y);
                    g=MyPythag(f,1);
                    f=((x-z)*(x+z)+h*((y/(f+MySign(g,f)))-h))/x;
                    c=s=1.0;
                    // Chases the bulge from l down to k. Each step's first rotation acts on
                    // columns j and j+1 of v and the second on columns j and j+1 of a; together
                    // they restore bidiagonal form one row further down.
                    for (j=l; j<=nm; j++) {
                        i=j+1;
                        g=superDiag[i,0];
                        y=diag[i,0];
                        h=s*g;
                        g=c*g;
                        z=MyPythag(f,h);
                        superDiag[j,0]=z;
                        c=f/z;
                        s=h/z;
                        f=x*c+g*s;
                        g=g*c-x*s;
                        h=y*s;
                        y *= c;

                        for (jj=0; jj<N; jj++) {
                            x=v[jj,j];
                            z=v[jj,i];
                            v[jj,j]=x*c+z*s;
                            v[jj,i]=z*c-x*s;
                        }
                        z=MyPythag(f,h);
                        diag[j,0]=z;
                        // A zero norm leaves the previous c and s in place, so nothing is divided
                        // by zero.
                        if (z != 0.0) {
                            z=1.0/z;
                            c=f*z;
                            s=h*z;
                        }
                        f=c*g+s*y;
                        x=c*y-s*g;
                        for (jj=0; jj<M; jj++) {
                            y=a[jj,j];
                            z=a[jj,i];
                            a[jj,j]=y*c+z*s;
                            a[jj,i]=z*c-y*s;
                        }
                    }
					// After the sweep, superDiag[l] is cleared and the bottom entries take the
					// values left in f and x.
					superDiag[l,0]=0.0;
                    superDiag[k,0]=f;
                    diag[k,0]=x;


                }
            }
            
            // sort the resulting singular values and vectors
            const int SORT_MAX_STACK = 50;
            // sorti and swap bound the range being sorted, inclusive, starting with all N values.
            // sp indexes the top of sortstack, and -1 means the stack is empty.
            int sorti = 0;
            int sp = -1;
            int swap = N-1;
            int maxi, mid;
            Matrix sortstack = new Matrix(1,SORT_MAX_STACK);
            // tempcol holds one column of a (M entries) and tempU one column of v (N entries,
            // since maxi is v's row count) while a value is being moved.
            Matrix tempcol = new Matrix(1, M);
            maxi = v.Rows;
            Matrix tempU = new Matrix(1, maxi);

			mLog.Debug("  -- entering sorting loop");
            // Sorts diag into descending order, moving the columns of a and v with each value so
            // the left vectors, singular values and right vectors stay matched. Ranges shorter
            // than 7 get an insertion sort. Longer ones are partitioned around a median of three
            // placed at sorti+1, and a pending range is pushed on sortstack as a (low, high) pair
            // stored as doubles.
            do {
                // Insertion sort: each value moves left past every smaller one and drags its a and
                // v columns along. The next pending range is then popped, high bound first, and an
                // empty stack ends the sort.
                if (swap-sorti<7) {
                    for (j=sorti+1; j<=swap; j++) {
                        for (k=0; k<M; k++) {
                            tempcol[0,k] = a[k,j];
                        }
                        for (k=0; k<maxi; k++) {
                            tempU[0,k] = v[k,j];
                        }
                        tempdbl = diag[j,0];
                        for (i=j-1; i>=sorti; i--) {
                            if (diag[i,0] >= tempdbl) {
                                break;
                            }
                            for (k=0; k<M; k++) {
                                a[k,i+1] = a[k,i];
                            }
                            for (k=0; k<maxi; k++) {
                                v[k,i+1] = v[k,i];
                            }
                            diag[i+1,0] = diag[i,0];
                        }
                        for (k=0; k<M; k++) {
                            a[k,i+1] = tempcol[0,k];
                        }
                        for (k=0; k<maxi; k++) {
                            v[k,i+1] = tempU[0,k]; 
                        }
                        diag[i+1,0] = tempdbl;
                    }
                    if (sp<0) {
                        break;
                    }
                    swap = (int) sortstack[0,sp--];
                    sorti = (int) sortstack[0,sp--];
                } else {
                    // mid's column moves to sorti+1. Three compare-and-swaps then leave
                    // diag[sorti] >= diag[sorti+1] >= diag[swap], so the pivot at sorti+1 is the
                    // median of the three. The two ends stop the scans below without bounds
                    // checks.
                    mid = ((sorti+swap)>>1);
                    MyColumnSwap(ref a, mid, sorti+1);
                    MyColumnSwap(ref v, mid, sorti+1);
                    // exchange the eigenvalues too
                    tempdbl = diag[mid,0];
                    diag[mid,0] = diag[sorti+1,0];
                    diag[sorti+1,0] = tempdbl;
                    // now do other magic sorting stuff
                    if (diag[sorti,0] < diag[swap,0]) {
                        MyColumnSwap(ref a, sorti, swap);
                        MyColumnSwap(ref v, sorti, swap);
                        // switch the eigenvalues too
                            tempdbl = diag[sorti,0];
                            diag[sorti,0] = diag[swap,0];
                            diag[swap,0] = tempdbl;
                    }
                    if (diag[sorti+1,0] < diag[swap,0]) {
                        MyColumnSwap(ref a, sorti+1, swap);
                        MyColumnSwap(ref v, sorti+1, swap);
                        // switch the eigenvalues too
                            tempdbl = diag[sorti+1,0];
                            diag[sorti+1,0] = diag[swap,0];
                            diag[swap,0] = tempdbl;
                    }
                    if (diag[sorti,0] < diag[sorti+1,0]) {
                        MyColumnSwap(ref a, sorti+1, sorti);
                        MyColumnSwap(ref v, sorti+1, sorti);
                        // switch the eigenvalues too
                            tempdbl = diag[sorti+1,0];
                            diag[sorti+1,0] = diag[sorti,0];
                            diag[sorti,0] = tempdbl;
                    }
                    // ok at this point the stackheads are sorted
                    // we keep this by comparing elements i and j as they move up and down the list

                    i=sorti+1;
                    j=swap;
                    for (k=0; k<M; k++) {
                        tempcol[0,k] = a[k,sorti+1];
                    }
                    for (k=0; k<maxi; k++) {
                        tempU[0,k] = v[k,sorti+1];
                    }
                    tempdbl = diag[sorti+1,0];
                    // i scans up past values larger than the pivot and j scans down past smaller
                    // ones. Each out-of-place pair is swapped, and the scans stop once they cross.
                    do {
                        i++;
                        if (diag[i,0]>tempdbl) {
                            continue;
                        }
                        do {
                            j--;
                        } while (diag[j,0]<tempdbl);
                        if (j<i) {
                            break;
                        }
                        // put stuff at opposite ends of the list
                        MyColumnSwap(ref a, i,j);
                        MyColumnSwap(ref v, i,j);
                        // exchange eigenvalues (tempdbl holds the pivot)
                        double swapdbl = diag[i,0];
                        diag[i,0] = diag[j,0];
                        diag[j,0] = swapdbl;
                    } while (true);

                    // The pivot goes to j, its final place: everything left of j is at least the
                    // pivot and everything right of j is at most the pivot.
                    for (k=0; k<M; k++) {
                        a[k,sorti+1] = a[k,j];
                    }
                    for (k=0; k<maxi; k++) {
                        v[k,sorti+1] = v[k,j];
                    }
                    diag[sorti+1,0] = diag[j,0];
                    for (k=0; k<M; k++) {
                        a[k,j] = tempcol[0,k];
                    }
                    for (k=0; k<maxi; k++) {
                        v[k,j] = tempU[0,k];
                    }
                    diag[j,0] = tempdbl;
                    // Pushing takes two slots, so the check comes before the writes. A full stack
                    // returns 0 with null outputs.
                    sp += 2;
                    if (sp>=SORT_MAX_STACK) {
                        mLog.Warn( "SVD: sorting error - maxStackSize too small to sort");
                        a = null;
                        d = null;
                        v = null;
                        return 0;
                    }
                    // One subrange is pushed as a (low, high) pair, and the loop continues on the
                    // other. Either i..swap is saved and sorti..j-1 runs next, or sorti..j-1 is
                    // saved and i..swap runs next.
                    if (swap-i+1>=mid-1)  {
                        sortstack[0, sp] = swap;
                        sortstack[0, sp-1] = i;
                        swap = j-1;
                    } else {
                        sortstack[0,sp] = j-1;
                        sortstack[0,sp-1] = sorti;
                        sorti = i;
                    }
                }
            } while (true);

            mLog.Debug("  -- populating d");
            // d is filled from diag after sorting, so d[0,0] is the largest singular value.
            for (i=0; i<N; i++) {
                for (j=0; j<N; j++) {
                    if (i==j) {
                        d[i,i] = diag[i,0];
                    } else {
                        d[i,j] = 0;
                    }
                }
            }
            // a, d and v now hold the sorted factorization.
            return 1;
        }

        #endregion

    }

}
