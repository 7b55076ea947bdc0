/*
 * Holds fixed answer keys for word problems, looked up by title, alongside a second
 * string-to-string dictionary. Both fields are static readonly, so they are built once when the
 * type is first initialized and shared by every instance of the class. Because the class is
 * partial, other declarations of it can reach these private fields.
 */
using System.Collections.Generic;
using WelreLio.Sys;

namespace WelreLio.WordProblems
{
    public partial class WordProblemAnswerKeys
    {
        /// <summary>
        /// Starts empty. Being static, anything added to it is seen by every instance and kept for
        /// the rest of the process. The readonly modifier only stops the field from being
        /// reassigned; entries can still be added or removed.
        /// </summary>
        private static readonly Dictionary<string, string> _answerCache = new();

        /// <summary>
        /// Keys are exact titles such as "Word Problem 5" and use the default case-sensitive
        /// ordinal comparison, so "word problem 5" would not match. The initializer calls Add for
        /// each pair, so a repeated key would throw during type initialization and make the class
        /// unusable. Each value is a verbatim string whose doubled quotes put a literal quotation
        /// mark at each end: the entry for Word Problem 123 is the 12-character text "10B2; 10B3",
        /// quotes included. Parts are separated by semicolons, and alternatives within a part are
        /// joined by "or", "&amp;" or "and".
        /// </summary>
        private static readonly Dictionary<string, string> _expectedAnswers = new Dictionary<string, string>
        {
          {  "Word Problem 5",
@""" kV; 1C, 830 & 1020 ámp; 1A2, 830 & 1020 ⍺, kV; A1 & B1 xxx & A2 & B2 yyy & A3 & B3 zzz; ph, V, V, 68.1 ⍺ & 21.8 ⍺ & 23.6 ⍺, 68.1 ⍺, 84.4 ⍺; abc; 20, 20, 1.04 ⍺, 10 ⍺, 62.2 ⍺, 1A2; 24.9 kV; 10, 4, 10; 25.7 ⍺"""},
          {  "Word Problem 11",
 @"""6 ⎊; R1 & R2 & R3 & R4 & R5 & R6 & R7 & R8 & R9 & R10 ⎊, ⎊; 10 kV, 1C; C, A & B; 5 ⍺; 20 kV; 100 ⍺; 30 ⍺, 1A6; 20; 20, 20; 10; R1 & R2 & R3 & R4 & R5 & R6 & R7 & R8 & R9 & R10 ⎊, ⎊, ⎊"""},
          {  "Word Problem 16",
            @"""10 kV; 10 kV; surge arrester fault, full shunt fault, miss-coordination, system overvoltage; B1, B1; 10, 5; 1B2"""},
          {  "Word Problem 17",
            @"""10 kV, 1C, B1; 10 kV, 1C; c266, 1B4"""},
          {  "Word Problem 20",
            @"""1B2 or 0R1; 1B1 or 0R1; B2 or C1; 1A2 & 1A4 & 1A5 & 1B2 & 1B4 or 0R2 & 0R3; 1A2 or 1A4 or 1A5 or 1B2 or 1B4 or 0R2 or 0R3; 1B6; 1A4 & 1A5; 1B4; 1C2 & 1C3; 1B7; B2 or C1; 1B7; 1A8; 1B10"""},
          {  "Word Problem 34",
            @"""1B5; 1A2 or 0R1; 1B3; 1B6; 1A6 or 0R3; 1C2 or 0R2; 1B3; 1B4; B2 or C1"""},
          {  "Word Problem 38",
            @"""1F4; 1B6; 1F1 & 1F2 & 1A5 & 1F3; 1F2 & 1F3; 1D2, 0F2 & LT2, 0D2 or 0D2, 0D2 or so & C, 0A4 or 0A1, 0A1 or so & C, 0E2 or 0E1 or 0E1, 0F2 or so & C, 0E3, 0E3, 0A1, LT1, 0E10 or DT10, 0E11, 0B2, 0A2, ADMS, 0B8 or LN, 0A2 or LN2 or 0B8, 0B6, C or E, T or LT, 0A3 or 0A4, 0A6 or 0A7 or 0A10, 0B3 or R0, 0B8, 0A2 or 0A4, 0A6, 0A10, 0B1, 0E2, 0E2 & 0D2, L14, 0B5 or 0B9, 0B6 or 0B8, 0B6, L13, L12, 0A2 or LN2, L111, 3D1 or 3D3, 3D3, 2D2, 2D3, 2E4, 3R1, 0D4, L24, 3D3, L23, 3D1, ADMS or 1E1, 0E7, 0E7, 0B2, 0B2, 1R1, 0D2 or P22, 0F6, 0F6 or 0F4, 0B6, 0B6, 0B1, 0A1, 0E4, 0E4, 0A1, 0B3 or HSAC, 0E1, 0E1, L12, L13, 0A1, 0A1, LN2, 2R1, 1R1, 2G1, 3D3, 3D3, 3D2, 3D2"""},
          {  "Word Problem 42",
            @"""2A2; 2A3; L15 or L16; 2A4 & 2D2; 2A7 & 2A8; 2B1; L15; L21; 2A5; B1; 2D3; 2D1"""},
          {  "Word Problem 44",
            @"""5S4; 5S3 & 5S5 or 5S7; 5S5; 5S7; 5S2; 7R6"""},
          {  "Word Problem 89",
            @"""4R1; 4B6; 4B8; 4B7; 4R2; 4A6; 4A5; 4B1"""},
          {  "Word Problem 115",
            @"""9A5; 9A7; 9A3 & 9A5; 9A8; 9A6; 9A6"""},
          {  "Word Problem 122",
            @"""10A1 & 10A4; 10A2 & 10A4"""},
          {  "Word Problem 123",
            @"""10B2; 10B3"""},
          {  "Word Problem 124",
            @"""10B2; 10B3"""},
          {  "Word Problem 127",
            @"""10B1; 10B2; 10B10"""},
          {  "Word Problem 129",
            @"""10B1; 10B3 and 10B7; 10B1 and 10B7"""},
          {  "Word Problem 131",
            @"""10C1; 10C1"""},
          {  "Word Problem 134",
            @"""10B1; GF2"""},
          {  "Word Problem 141",
            @"""10E1; 10E1"""},
          {  "Word Problem 143",
            @"""12A3 and 12A5; 12R1; 12A3 and 12A5; 12R1"""},
          {  "Word Problem 144",
            @"""12A6 or 12A3 or 12A1 or 12A2; 12A5 and 12R1; 12A6 or 12A3 or 12A1 or 12A2; 12A5 and 12R1"""},
          {  "Word Problem 145",
            @"""12R6; 12R4; 12R7"""},
          {  "Word Problem 148",
            @"""A1 & C1 & 8A1 or R1; A1 & C1 & 8A2; A1 & C1 & 8A2; A1 & C1 & 8A2; A1 & C1 & 8A2; 8A3; A1 & C1"""},
          {  "Word Problem 149",
            @"""13A7; R1; B2; B2; B2; B2; GA2; 13A7; 13A6"""},
          {  "Word Problem 150",
            @"""12.47 kV; 15 ámp; a & b & c; 8.26 kVLL; 4.64 kVLG; 5 ámp; 28.8 ⍺; 14.4 ⍺; 14.4 ⍺"""}
        };
    }
}
