/*
 * Maps a uint key to a string through two fixed lookup tables chosen by a TableSource value.
 * LookupString picks the table, then returns the stored string, or null when the key is absent, so
 * callers must handle null rather than expect an exception for unknown ids. The tables are private
 * static fields, built once when the class is first used, and the shown code never changes them
 * afterwards. Input and Both read the same table, so only Output reaches the other one.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// Static and internal, so it is visible only inside its assembly and holds no per-instance state.
/// </summary>
internal static class StringTables
{
    /// <summary>
    /// Values are 0, 1 and 2 by default numbering; any other integer cast to this type reaches the
    /// default branch of LookupString.
    /// </summary>
    internal enum TableSource
    {
        /// <summary>
        /// Output is the only value that reads OutputTable.
        /// </summary>
        Output,
        Input,
        /// <summary>
        /// Both has no table of its own and reads InputTable; it is not a merge of the two tables.
        /// </summary>
        Both
    }

    /// <summary>
    /// The indexer runs only after ContainsKey has succeeded, so a lookup never throws
    /// KeyNotFoundException. Examples: (Output, 2) returns the OutputTable entry, (Output, 500)
    /// returns null because OutputTable ends at 443, and (Both, 500) returns the InputTable entry.
    /// </summary>
    public static string LookupString(TableSource direction, uint playerId)
    {
        switch (direction)
        {
            case TableSource.Output:
                // OutputTable has no key 1 and has gaps such as 302, 350 to 359 and 380 to 400, so
                // those ids return null here.
                return OutputTable.ContainsKey(playerId) ? OutputTable[playerId] : null;

            case TableSource.Input:
            // Input and Both share one return; reordering these two labels changes nothing, but
            // giving Both its own body would change which table it reads.
            case TableSource.Both:
                return InputTable.ContainsKey(playerId) ? InputTable[playerId] : null;

            // Reached only by a value cast from outside 0 to 2, such as (TableSource)3; it throws
            // System.Exception itself, so a catch for a narrower exception type does not see it.
            default:

                // throw exception

                throw new Exception("The curious case of unknown direction enum passed in... how?");
        }
    }

    /// <summary>
    /// Keys run from 2 to 443 with gaps; values repeat freely across keys, and some values hold two
    /// comma-separated parts as one string rather than as a list. The collection initializer calls
    /// Add for each pair, so a duplicated key would throw ArgumentException during type
    /// initialization, which surfaces as TypeInitializationException on the first use of
    /// StringTables.
    /// </summary>
    private static readonly Dictionary<uint, string> OutputTable = new Dictionary<uint, string>
    {
        { 2, "Bates, Bauer" },{ 3, "Steele" },{ 4, "South, Skyliner" },{ 5, "Torrens" },{ 6, "South, Skyliner" },
        { 7, "Nano" },{ 8, "South, Skyliner" },{ 9, "Skyliner" },{ 10, "Torrens" },{ 11, "Knox" },{ 12, "Torrens" },
        { 13, "South, Skyliner" },{ 14, "Skyliner" },{ 15, "Nano" },{ 16, "South, Skyliner" },{ 17, "Knox" },
        { 18, "Torrens" },{ 19, "Steele" },{ 20, "Fury" },{ 21, "Fury" },{ 22, "Torrens" },{ 23, "Cortez" },{ 24, "Minn, Wexler" },
        { 25, "Minn, Wexler" },{ 26, "Nano" },{ 27, "Knox" },{ 28, "Knox" },{ 29, "Skyliner" },{ 30, "Skyliner" },
        { 31, "Fury" },{ 32, "Torrens" },{ 33, "Skyliner" },{ 34, "South, Skyliner" },{ 35, "Minn, Wexler" },
        { 36, "Skyliner" },{ 37, "Fury" },{ 38, "Torrens" },{ 39, "Nano" },{ 40, "Wexler" },{ 41, "Wexler" },
        { 42, "Torrens" },{ 43, "South, Skyliner" },{ 44, "Wexler" },{ 45, "South, Skyliner" },{ 46, "Cortez" },
        { 47, "Fury" },{ 48, "Wexler" },{ 49, "Wexler" },{ 50, "Fury" },{ 51, "Fury" },{ 52, "Fury" },{ 53, "Cortez" },
        { 54, "Skyliner" },{ 55, "Wexler" },{ 56, "Skyliner" },{ 57, "Steele" },{ 58, "Fury" },{ 59, "Torrens" },
        { 60, "Nano" },{ 61, "Wexler" },{ 62, "Fury" },{ 63, "Skyliner" },{ 64, "Steele" },{ 65, "Cortez" },{ 66, "Torrens" },
        { 67, "Wexler" },{ 68, "Steele" },{ 69, "Cortez" },{ 70, "Knox" },{ 71, "Skyliner" },{ 72, "Knox" },{ 73, "Nano" },
        { 74, "Fury" },{ 75, "South, Skyliner" },{ 76, "Fury" },{ 77, "Skyliner" },{ 78, "Fury" },{ 79, "Steele" },
        { 80, "Cortez" },{ 81, "Fury" },{ 82, "Nano" },{ 83, "Nano" },{ 84, "Torrens" },{ 85, "Knox" },{ 86, "Steele" },
        { 87, "Fury" },{ 88, "Steele" },{ 89, "Knox" },{ 90, "Knox" },{ 91, "Nano" },{ 92, "Torrens" },{ 93, "Steele" },
        { 94, "Torrens" },{ 95, "Torrens" },{ 96, "Fury" },{ 97, "South, Skyliner" },{ 98, "South, Skyliner" },
        { 99, "South, Skyliner" },{ 100, "Wexler" },{ 101, "Knox" },{ 102, "Fury" },{ 103, "Cortez" },{ 104, "Nano" },
        { 105, "Steele" },{ 106, "Torrens" },{ 107, "South, Skyliner" },{ 108, "Nano" },{ 109, "South, Skyliner" },
        { 110, "Skyliner" },{ 111, "Steele" },{ 112, "Wexler" },{ 113, "Fury" },{ 114, "Knox" },{ 115, "Fury" },{ 116, "Knox" },
        { 117, "Cortez" },{ 118, "Fury" },{ 119, "Cortez" },{ 120, "Cortez" },{ 121, "South, Skyliner" },{ 122, "South, Skyliner" },
        { 123, "Cortez" },{ 124, "Wexler" },{ 125, "Wexler" },{ 126, "Skyliner" },{ 127, "Knox" },{ 128, "Nano" },
        { 129, "Knox" },{ 130, "Skyliner" },{ 131, "Nano" },{ 132, "South, Skyliner" },{ 133, "Nano" },{ 134, "Fury" },
        { 135, "Wexler" },{ 136, "Steele" },{ 137, "South, Skyliner" },{ 138, "Torrens" },{ 139, "Knox" },{ 140, "Knox" },
        { 141, "Knox" },{ 142, "South, Skyliner" },{ 143, "Knox" },{ 144, "South, Skyliner" },{ 145, "Fury" },{ 146, "Cortez" },
        { 147, "South, Skyliner" },{ 148, "South, Skyliner" },{ 149, "Cortez" },{ 150, "Steele" },{ 151, "Nano" },{ 152, "Nano" },
        { 153, "Steele" },{ 154, "Steele" },{ 155, "Cortez" },{ 156, "Skyliner" },{ 157, "Nano" },{ 158, "Knox" },{ 159, "Cortez" },
        { 160, "Nano" },{ 161, "Cortez" },{ 162, "Knox" },{ 163, "Fury" },{ 164, "Fury" },{ 165, "Cortez" },{ 166, "Fury" },
        { 167, "Knox" },{ 168, "Steele" },{ 169, "Nano" },{ 170, "Fury" },{ 171, "Skyliner" },{ 172, "South, Skyliner" },
        { 173, "Torrens" },{ 174, "Minn, Wexler" },{ 175, "Minn, Wexler" },{ 176, "Torrens" },{ 177, "Minn, Wexler" },
        { 178, "Torrens" },{ 179, "Skyliner" },{ 180, "Cortez" },{ 181, "South, Skyliner" },{ 182, "Skyliner" },
        { 183, "South, Skyliner" },{ 184, "Fury" },{ 185, "Steele" },{ 186, "Torrens" },{ 187, "Cortez" },{ 188, "Minn, Wexler" },
        { 189, "Skyliner" },{ 190, "Fury" },{ 191, "Nano" },{ 192, "Nano" },{ 193, "Knox" },{ 194, "Minn, Wexler" },{ 195, "Fury" },
        { 196, "Torrens" },{ 197, "Skyliner" },{ 198, "Cortez" },{ 199, "Cortez" },{ 200, "Steele" },{ 201, "South, Skyliner" },
        { 202, "South, Skyliner" },{ 203, "Fury" },{ 204, "Nano" },{ 205, "Nano" },{ 206, "South, Skyliner" },{ 207, "Skyliner" },
        { 208, "Fury" },{ 209, "Fury" },{ 210, "Cortez" },{ 211, "Cortez" },{ 212, "Skyliner" },{ 213, "Cortez" },{ 214, "Torrens" },
        { 215, "Cortez" },{ 216, "Skyliner" },{ 217, "Skyliner" },{ 218, "Torrens" },{ 219, "Skyliner" },{ 220, "Cortez" },{ 221, "Nano" },
        { 222, "Nano" },{ 223, "Nano" },{ 224, "Fury" },{ 225, "Cortez" },{ 226, "Steele" },{ 227, "Nano" },{ 228, "Skyliner" },
        { 229, "Skyliner" },{ 230, "Minn, Wexler" },{ 231, "Minn, Wexler" },{ 232, "South, Skyliner" },{ 233, "Knox" },{ 234, "Nano" },{ 235, "Torrens" },
        { 236, "Steele" },{ 237, "Knox" },{ 238, "Fury" },{ 239, "Cortez" },{ 240, "Knox" },{ 241, "Minn, Wexler" },{ 242, "Nano" },{ 243, "Fury" },
        { 244, "Minn, Wexler" },{ 245, "Skyliner" },{ 246, "Torrens" },{ 247, "South, Skyliner" },{ 248, "Knox" },{ 249, "Cortez" },{ 250, "Steele" },
        { 251, "Minn, Wexler" },{ 252, "Wexler" },{ 253, "Nano" },{ 254, "Torrens" },{ 255, "Skyliner" },{ 256, "Knox" },{ 257, "Knox" },{ 258, "Steele" },
        { 259, "South, Skyliner" },{ 260, "Minn, Wexler" },{ 261, "Wexler" },{ 262, "Steele" },{ 263, "Steele" },{ 264, "South, Skyliner" },{ 265, "Fury" },
        { 266, "Knox" },{ 267, "Fury" },{ 268, "Fury" },{ 269, "Steele" },{ 270, "Cortez" },{ 271, "Knox" },{ 272, "Knox" },{ 273, "Fury" },{ 274, "Fury" },
        { 275, "Knox" },{ 276, "Steele" },{ 277, "Knox" },{ 278, "Steele" },{ 279, "Steele" },{ 280, "South, Skyliner" },{ 281, "Knox" },{ 282, "Fury" },
        { 283, "Minn, Wexler" },{ 284, "Skyliner" },{ 285, "Torrens" },{ 286, "Knox" },{ 287, "Fury" },{ 288, "Knox" },{ 289, "Torrens" },{ 290, "Steele" },
        { 291, "Cortez" },{ 292, "Fury" },{ 293, "Nano" },{ 294, "Knox" },{ 295, "Steele" },{ 296, "Minn, Wexler" },{ 297, "Wexler" },{ 298, "Minn, Wexler" },
        { 299, "Fury" },{ 300, "Knox" },{ 301, "Cortez" },{ 303, "Skyliner" },{ 304, "Fury" },{ 305, "Steele" },{ 306, "Torrens" },{ 307, "Skyliner" },
        { 308, "Knox" },{ 309, "Knox" },{ 310, "Cortez" },{ 311, "Skyliner" },{ 312, "Steele" },{ 313, "Knox" },{ 314, "Steele" },{ 315, "Torrens" },
        { 316, "Skyliner" },{ 317, "Steele" },{ 318, "Skyliner" },{ 319, "Nano" },{ 322, "Minn, Wexler" },{ 323, "Knox" },{ 325, "Steele" },{ 326, "Torrens" },
        { 327, "Fury" },{ 329, "Torrens" },{ 330, "Torrens" },{ 331, "Steele" },{ 332, "Torrens" },{ 333, "Torrens" },{ 334, "Fury" },{ 335, "Nano" },
        { 336, "Skyliner" },{ 337, "Minn, Wexler" },{ 338, "Torrens" },{ 339, "Torrens" },{ 340, "Steele" },{ 341, "Torrens" },{ 342, "Torrens" },
        { 343, "Minn, Wexler" },{ 344, "Torrens" },{ 345, "Torrens" },{ 346, "Steele" },{ 347, "Torrens" },{ 348, "Fury" },{ 349, "Minn, Wexler" },
        { 360, "Steele" },{ 361, "South, Skyliner" },{ 362, "Torrens" },{ 363, "Nano" },{ 364, "Cortez" },{ 365, "Torrens" },{ 366, "Fury" },
        { 367, "Knox" },{ 368, "Torrens" },{ 369, "Knox" },{ 370, "Fury" },{ 371, "South, Skyliner" },{ 372, "Knox" },{ 373, "Fury" },{ 374, "Steele" },
        { 375, "Cortez" },{ 376, "Minn, Wexler" },{ 377, "Knox" },{ 378, "Steele" },{ 379, "Fury" },{ 401, "Torrens" },{ 402, "Skyliner" },{ 411, "Nano" },
        { 412, "Fury" },{ 413, "Torrens" },{ 414, "South, Skyliner" },{ 415, "Steele" },{ 416, "South, Skyliner" },{ 417, "South, Skyliner" },
        { 418, "Steele" },{ 419, "Knox" },{ 420, "Cortez" },{ 421, "Cortez" },{ 422, "Minn, Wexler" },{ 423, "Torrens" },{ 424, "Fury" },
        { 425, "Minn, Wexler" },{ 426, "Fury" },{ 427, "Fury" },{ 428, "Fury" },{ 429, "Fury" },{ 430, "Fury" },{ 431, "Minn, Wexler" },{ 432, "Minn, Wexler" },
        { 433, "Skyliner" },{ 434, "Knox" },{ 435, "Minn, Wexler" },{ 436, "South, Skyliner" },{ 437, "South, Skyliner" },{ 438, "Steele" },
        { 439, "Torrens" },{ 440, "South, Skyliner" },{ 441, "Knox" },{ 442, "Steele" },{ 443, "Nano" }
    };

    /// <summary>
    /// Keys cover 1 to 99 and 101 to 116, plus the isolated 151 and 500; key 100 is absent, so
    /// (Input, 100) returns null. The same key often maps to a different string than in
    /// OutputTable, as key 2 does, so the chosen TableSource changes the answer. Readonly fixes the
    /// reference but not the contents, and because the field is private, only this class can reach
    /// it.
    /// </summary>
    private static readonly Dictionary<uint, string> InputTable = new Dictionary<uint, string>
    {
        { 1, "Wexler" },{ 2, "Knox" },{ 3, "Torrens" },{ 4, "Skyliner" },{ 5, "Torrens" },{ 6, "Torrens" },{ 7, "Minn, Wexler" },{ 8, "Skyliner" },{ 9, "Torrens" },
        { 10, "Steele" },{ 11, "Nano" },{ 12, "Steele" },{ 13, "Nano" },{ 14, "Knox" },{ 15, "Minn, Wexler" },{ 16, "South, Skyliner" },{ 17, "South, Skyliner" },
        { 18, "Steele" },{ 19, "Minn, Wexler" },{ 20, "Torrens" },{ 21, "Cortez" },{ 22, "Cortez" },{ 23, "Steele" },{ 24, "Steele" },{ 25, "Steele" },
        { 26, "Torrens" },{ 27, "Knox" },{ 28, "Torrens" },{ 29, "Cortez" },{ 30, "Steele" },{ 31, "Fury" },{ 32, "Nano" },{ 33, "Cortez" },{ 34, "Knox" },
        { 35, "Fury" },{ 36, "Knox" },{ 37, "Steele" },{ 38, "Knox" },{ 39, "Knox" },{ 40, "Nano" },{ 41, "Nano" },{ 42, "Minn, Wexler" },{ 43, "Cortez" },{ 44, "Minn, Wexler" },
        { 45, "Cortez" },{ 46, "Skyliner" },{ 47, "Skyliner" },{ 48, "Minn, Wexler" },{ 49, "Minn, Wexler" },{ 50, "Torrens" },{ 51, "Torrens" },{ 52, "Torrens" },
        { 53, "Minn, Wexler" },{ 54, "Cortez" },{ 55, "Nano" },{ 56, "Cortez" },{ 57, "Fury" },{ 58, "Knox" },{ 59, "Minn, Wexler" },{ 60, "Torrens" },{ 61, "Knox" },
        { 62, "Minn, Wexler" },{ 63, "Cortez" },{ 64, "Fury" },{ 65, "Minn, Wexler" },{ 66, "Minn, Wexler" },{ 67, "Knox" },{ 68, "Fury" },{ 69, "Minn, Wexler" },
        { 70, "Fury" },{ 71, "Fury" },{ 72, "Nano" },{ 73, "Skyliner" },{ 74, "Torrens" },{ 75, "South, Skyliner" },{ 76, "Nano" },{ 77, "Cortez" },{ 78, "Nano" },
        { 79, "Fury" },{ 80, "Minn, Wexler" },{ 81, "Torrens" },{ 82, "Knox" },{ 83, "Torrens" },{ 84, "Steele" },{ 85, "Fury" },{ 86, "Fury" },{ 87, "Torrens" },
        { 88, "Fury" },{ 89, "Fury" },{ 90, "Torrens" },{ 91, "Cortez" },{ 92, "Steele" },{ 93, "Cortez" },{ 94, "Cortez" },{ 95, "Nano" },{ 96, "Knox" },{ 97, "Fury" },
        { 98, "Cortez" },{ 99, "Fury" },{ 101, "Minn, Wexler" },{ 102, "Nano" },{ 103, "Steele" },{ 104, "Cortez" },{ 105, "Fury" },{ 106, "Knox" },
        { 107, "Fury" },{ 108, "Minn, Wexler" },{ 109, "Nano" },{ 110, "Steele" },{ 111, "Torrens" },{ 112, "Torrens" },{ 113, "Cortez" },{ 114, "Wexler" },
        { 115, "Skyliner" },{ 116, "Torrens" },{ 151, "Steele" },{ 500, "Cortez" }
    };
}
