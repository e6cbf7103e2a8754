namespace Elrora.Shared
{
    /// <summary>
    /// The weights of a convolution, [x, y], with the divisor and offset applied to each sum. An
    /// isotropic matrix is applied once as given and once transposed.
    /// </summary>
    public class ConvolutionMatrix
    {
        private readonly int[,] _matrix;
        private readonly int _factor;
        private readonly int _offset;
        private readonly bool _isIsotropic;

        public ConvolutionMatrix(int[,] matrix, int factor, int offset, bool isIsotropic)
        {
            _matrix = matrix;
            _factor = factor;
            _offset = offset;
            _isIsotropic = isIsotropic;
        }

        public int[,] Matrix
        {
            get { return _matrix; }
        }

        public int DimX
        {
            get { return _matrix.GetLength(0); }
        }

        public int DimY
        {
            get { return _matrix.GetLength(1); }
        }

        public int Factor
        {
            get { return _factor; }
        }

        public int Offset
        {
            get { return _offset; }
        }

        public bool IsIsotropic
        {
            get { return _isIsotropic; }
        }
    }
}
