/*
 * Draws progress as rows of dots when called once per item with a running count. It prints one dot
 * per countPerDot items, a space after each group of ten dots, and a new row prefixed with the
 * count after dotGroupPerRow groups. Callbacks at each boundary can stop the progress by returning
 * false, as can cancellation; either way the caller sees false.
 */
using System.Diagnostics;

namespace IxvoNo.Internal.CommandLine;

public static partial class ConEx
{
    [DebuggerStepThrough]
    public static bool DotProgress(long count, bool isEnd, CancellationToken ct = default, int countPerDot = 1000, int dotGroupPerRow = 5
        , Func<bool>? dotDoneAction = null, Func<bool>? dotGroupDoneAction = null, Func<bool>? rowDoneAction = null, Func<bool>? doneAction = null
        , ConsoleColor dotColor = ConsoleColor.Magenta, ConsoleColor textColor = ConsoleColor.DarkMagenta)
    {
        // Non-positive sizes are raised to 1 so the modulo tests below never divide by zero.
        if (countPerDot <= 0)
            countPerDot = 1;

        if (dotGroupPerRow <= 0)
            dotGroupPerRow = 1;

        if (ct.IsCancellationRequested)
            return false;

        if (count == 0)
        {
            // Count 0 prints the header and starts the first row with "0".
            ColorLn($"Started\t [.] = {countPerDot}", textColor);
            Color($"{count}\t ", textColor);
        }
        else
        {
            // The dot is printed on the first item of each block: with countPerDot=1000, at counts
            // 1, 1001 and 2001.
            if ((count - 1) % countPerDot == 0)
                Color(".", dotColor);

            if (count % countPerDot == 0)
            {
                if (dotDoneAction != null && !dotDoneAction())
                    return false;

                if (ct.IsCancellationRequested)
                    return false;
            }

            // With the defaults, a group ends every 10,000 items and a row every 50,000. A row end
            // calls rowDoneAction instead of dotGroupDoneAction.
            if (count % (10 * countPerDot) == 0)
            {
                if (count % (dotGroupPerRow * 10 * countPerDot) == 0)
                {
                    if (rowDoneAction != null && !rowDoneAction())
                        return false;

                    ColorLn(string.Empty, dotColor);
                    Color($"{count}\t ", textColor);
                }
                else
                {
                    if (dotGroupDoneAction != null && !dotGroupDoneAction())
                        return false;

                    Color(" ", dotColor);
                }
            }
        }

        // The final call fires doneAction and prints the total even when count falls between
        // boundaries, for example "1234 items done."
        if (isEnd)
        {
            if (doneAction != null && !doneAction())
                return false;

            Ln();
            ColorLn($"{count} items done.", textColor);
        }

        return true;
    }
}
