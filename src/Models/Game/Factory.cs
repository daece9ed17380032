/*
 * Builds a game board of Field cells from a Sokoban text layout. The layout can be the built-in
 * sample, a numbered Microban level resource or a newline-separated string. Every public overload
 * passes its rows to the private list overload. That overload pads the rows to equal width, maps
 * each character to a Field and chooses an orientation: text wider than it is tall is transposed,
 * so the board's long side runs vertically. FillBoard then adds the fields row by row, left to
 * right.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using MarcoFranssen.Phone.Collections;

namespace Sokoban7.Models.Game
{
    public class Factory
    {
        /// <summary>
        /// Sample 12-by-7 layout; because it is wider than tall, it takes the transposed path
        /// below.
        /// </summary>
        public static XYList<Field> CreateBoard()
        {
            var labyrint = new List<string>(7)
                               {
                                   "############",
                                   "# @ #..    #",
                                   "# $$#.     #",
                                   "#   #####$ #",
                                   "#          #",
                                   "#          #",
                                   "############"
                               };
            return CreateBoard(labyrint);
        }

        public static XYList<Field> CreateBoard(int level)
        {
            // The format pads the number to three digits, so level 7 maps to
            // Levels/Microban/Level_007.txt.
            var package = string.Format("Levels/Microban/Level_{0:000}.txt", level);
            var stream = Application.GetResourceStream(new Uri(package, UriKind.Relative)).Stream;
            var labyrint = new List<string>(); 
            using (var sr = new StreamReader(stream))
            {
                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    // Blank lines and lines starting with 'L' are dropped, so only the remaining
                    // lines become board rows.
                    if(!(string.IsNullOrEmpty(line) || line.StartsWith("L")))
                        labyrint.Add(line);
                }
            }
            return CreateBoard(labyrint);
        }

        public static XYList<Field> CreateBoard(string labyrint)
        {
            // StringSplitOptions.None keeps empty entries, so a trailing newline adds a row that
            // the padding step fills with spaces.
            var rows = labyrint.Split(new[] {Environment.NewLine}, StringSplitOptions.None);
            return CreateBoard(rows);
        }

        private static XYList<Field> CreateBoard(IList<string> labyrint)
        {
            var height = labyrint.Count;
            // In Microban levels not all rows end with spaces, so they can't be determined equally in length, so adding first spaces to make them all the same.
            int cols = labyrint.Max(row => row.Length);
            // Example: rows of length 5 and 3 with cols 5 get 0 and 2 trailing spaces, so every
            // row[x] lookup in FillBoard stays in range. An empty row list makes Max throw before
            // this step.
            labyrint = (from row in labyrint
                        let spaces = cols - row.Length
                        select row + new string(' ', spaces)).ToList();

            // Maps one layout character to a Field at board coordinates x, y. '+' and '*' set the
            // goal flag together with the player or the chest, and any other character, such as a
            // space, yields a plain field.
            Func<char, int, int, Field> fieldCreationHandler = (ch, x, y) =>
                                                    {
                                                        var field = new Field(x, y);
                                                        switch (ch)
                                                        {
                                                            case '#':
                                                                field.Wall = true;
                                                                break;
                                                            case '$':
                                                                field.Chest = true;
                                                                break;
                                                            case '@':
                                                                field.Player = true;
                                                                break;
                                                            case '.':
                                                                field.Finalfield = true;
                                                                break;
                                                            case '+':
                                                                field.Finalfield = true;
                                                                field.Player = true;
                                                                break;
                                                            case '*':
                                                                field.Finalfield = true;
                                                                field.Chest = true;
                                                                break;
                                                        }
                                                        return field;
                                                    };
            XYList<Field> board;
            // Example: the sample has cols 12 and height 7, so it is landscape; a square layout
            // takes the portrait branch.
            if (cols > height) // landscape orientation
            {
                board = new XYList<Field>(height, cols);
                // Board row y is text column y, built from character y of each padded row. Its
                // length equals the number of text rows, so FillBoard's row[x] lookups stay in
                // range, and a cell at (x, y) comes from text row x.
                FillBoard(labyrint, board, fieldCreationHandler, (l, y) => new string((from s in l
                                                                                select s[y]).ToArray()));
            }
            else // portrait orientation.
            {
                board = new XYList<Field>(cols, height);
                FillBoard(labyrint, board, fieldCreationHandler, (l, y) => labyrint[y]);
            }
            
            return board;
        }

        /// <summary>
        /// Adds Width times Height fields in row-major order; rowSelectionHandler decides which
        /// string supplies board row y.
        /// </summary>
        private static void FillBoard(IList<string> labyrint, XYList<Field> board, Func<char, int, int, Field> fieldCreationHandler, Func<IList<string>, int, string> rowSelectionHandler)
        {
            for (int y = 0; y < board.Height; y++)
            {
                string row = rowSelectionHandler.Invoke(labyrint, y);
                for (int x = 0; x < board.Width; x++)
                {
                    board.Add(fieldCreationHandler.Invoke(row[x], x, y));
                }
            }
        }
    }
}
