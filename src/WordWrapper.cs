/*
 * Copies text from one StringBuilder into another, inserting carriage-return/line-feed pairs so
 * that no line grows wider than bounds.Width in scaled pixels. Each character is measured on its
 * own through a shared one-character builder. A line breaks at its last space, which the newline
 * replaces. If the line has no space, it breaks just before the overflowing character.
 */
using System;
using System.Linq;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Simple little class for wrapping strings
/// </summary>
public static class WordWrapper
{
    /// <summary>
    /// Reuses the shared builder, so measuring a character allocates no string.
    /// </summary>
    private static Vector2 MeasureCharacter(this SpriteFont font, char character)
    {
        builder[0] = character;
        return font.MeasureString(builder);
    }

    private static StringBuilder builder = new StringBuilder(" ");

    public static char[] NewLine = new char[] { '\r', '\n' };

    // Wraps the word!
    public static void WrapWord(StringBuilder original, StringBuilder target, SpriteFont font, Rectangle bounds, float scale)
    {

        // Where in target the last space of the current line stands; -1 while the line has none.
        int index = -1;
        float length = 0;
        float space = 0;
        float width = 0;

        for (int i = 0; i < original.Length; i++)
        {
            char character = original[i];
            width = font.MeasureCharacter(character).X * scale;

            length += width;
            space += width;

            if (character == NewLine[0] || character == NewLine[1])
            {
                space = 0;
                length = 0;
                index = -1;
            }
            else if (length > bounds.Width)
            {
                // An overflowing space becomes the break itself and is not appended.
                if (Char.IsWhiteSpace(character))
                {
                    target.Append(NewLine);
                    length = 0;
                    space = 0;
                    index = -1;
                    continue;
                }
                if (index < 0)
                {
                    // A word wider than the line breaks where it reaches the edge.
                    target.Append(NewLine);
                    length = width;
                }
                else
                {
                    // With 10-pixel characters, width 50 and text "ab cdef", 'e' reaches 60. The
                    // space at 2 becomes the newline, which leaves "ab", a newline and "cde", with
                    // length 30.
                    target.Insert(index, NewLine);
                    target.Remove(index + NewLine.Length, 1);
                    length = space;
                    index = -1;
                }
                space = 0;
            }
            else if (Char.IsWhiteSpace(character))
            {
                index = target.Length;
                space = 0;
            }

            target.Append(character);
        }
    }
}
