/*
 * Line-oriented text source exposing the current line, its number and progress.
 */
namespace MyLib.IO
{
    public interface ITextReader
    {
        string CurrentLine { get; }
        
        int LineNumber { get; }

        double ProgressPercentage { get; }

        string ReadNextLine();

        void Close();
    }
}
