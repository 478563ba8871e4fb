/*
 * Declares integer codes for bet targets on three values from 1 to 6: big/small, odd/even, pairs
 * and triples of a face, totals, two-face combinations and single faces. Codes repeat across
 * groups, so a value only means something together with the group it is read as.
 */
using System;

namespace Game13
{
    public class BetStartDefine
    {
        /// <summary>
        /// SMALL and BIG equal ADDALL_4 and ADDALL_17, and ODD and EVEN equal pair_5 and pair_6, so
        /// these cannot be told apart by value alone.
        /// </summary>
        public const Int32 SMALL = 4;          //小
        public const Int32 BIG = 17;           //大
        public const Int32 ODD = 5;            //單
        public const Int32 EVEN = 6;           //雙

        /// <summary>
        /// Each pair code equals the face it names, 1 to 6.
        /// </summary>
        public const Int32 pair_1 = 1;         //點數一對 
        public const Int32 pair_2 = 2;         //點數二對
        public const Int32 pair_3 = 3;         //點數三對 
        public const Int32 pair_4 = 4;         //點數四對 
        public const Int32 pair_5 = 5;         //點數五對 
        public const Int32 pair_6 = 6;         //點數六對 


        /// <summary>
        /// Each triple code also equals its face; the any-triple code below is 0, outside the face
        /// range.
        /// </summary>
        public const Int32 TRIPLE_1 = 1;       //點數一豹子
        public const Int32 TRIPLE_2 = 2;       //點數二豹子
        public const Int32 TRIPLE_3 = 3;       //點數三豹子
        public const Int32 TRIPLE_4 = 4;       //點數四豹子
        public const Int32 TRIPLE_5 = 5;       //點數五豹子
        public const Int32 TRIPLE_6 = 6;       //點數六豹子
        public const Int32 ANYTRIPLE_1 = 0;     //點數任意豹子


        /// <summary>
        /// Each total code equals the total and runs from 4 to 17; totals 3 and 18 have no code.
        /// </summary>
        public const Int32 ADDALL_4 = 4;       //總數四
        public const Int32 ADDALL_5 = 5;       //總數五
        public const Int32 ADDALL_6 = 6;       //總數六
        public const Int32 ADDALL_7 = 7;       //總數七
        public const Int32 ADDALL_8 = 8;       //總數八
        public const Int32 ADDALL_9 = 9;       //總數九
        public const Int32 ADDALL_10 = 10;     //總數十
        public const Int32 ADDALL_11 = 11;     //總數十一
        public const Int32 ADDALL_12 = 12;     //總數十二
        public const Int32 ADDALL_13 = 13;     //總數十三
        public const Int32 ADDALL_14 = 14;     //總數十四
        public const Int32 ADDALL_15 = 15;     //總數十五
        public const Int32 ADDALL_16 = 16;     //總數十六
        public const Int32 ADDALL_17 = 17;     //總數十七

        /// <summary>
        /// Lower face as tens digit, higher as units, e.g. TWO_25 is faces 2 and 5; the 15 codes
        /// cover every pair of distinct faces.
        /// </summary>
        public const Int32 TWO_12 = 12;        //點數12
        public const Int32 TWO_13 = 13;        //點數13
        public const Int32 TWO_14 = 14;        //點數14
        public const Int32 TWO_15 = 15;        //點數15
        public const Int32 TWO_16 = 16;        //點數16

        public const Int32 TWO_23 = 23;        //點數23
        public const Int32 TWO_24 = 24;        //點數24
        public const Int32 TWO_25 = 25;        //點數25
        public const Int32 TWO_26 = 26;        //點數26

        public const Int32 TWO_34 = 34;        //點數34
        public const Int32 TWO_35 = 35;        //點數35
        public const Int32 TWO_36 = 36;        //點數36

        public const Int32 TWO_45 = 45;        //點數45
        public const Int32 TWO_46 = 46;        //點數46

        public const Int32 TWO_56 = 56;        //點數56

        /// <summary>
        /// Single-face codes, equal to the face from 1 to 6.
        /// </summary>
        public const Int32 NUMBER_1 = 1;
        public const Int32 NUMBER_2 = 2;
        public const Int32 NUMBER_3 = 3;
        public const Int32 NUMBER_4 = 4;
        public const Int32 NUMBER_5 = 5;
        public const Int32 NUMBER_6 = 6;
    }
}
