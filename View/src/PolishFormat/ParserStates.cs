/*
 * Two parser states: waiting for a tag to begin, or to end.
 */
namespace PolishFormat
{
    enum ParserStates
    {
        WaitingTagBegin,
        WaitingTagEnd
    }
}
