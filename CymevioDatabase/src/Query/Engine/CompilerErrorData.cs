/*
 * Holds one compiler diagnostic: file, line, column, error number and text. IsWarning is not set
 * by the constructor, so it stays false unless assigned.
 */
namespace Cymevio.Database.Query.Engine
{
    public class CompilerErrorData
    {
        public CompilerErrorData(string fileName, int line, int column, string errorNumber, string errorText)
        {
            FileName = fileName;
            Line = line;
            Column = column;
            ErrorNumber = errorNumber;
            ErrorText = errorText;
        }

        public int Column { get; set; }

        public string ErrorNumber { get; set; }

        public string ErrorText { get; set; }

        public string FileName { get; set; }

        public bool IsWarning { get; set; }

        public int Line { get; set; }
    }

}
