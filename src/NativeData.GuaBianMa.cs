/*
 * Converts I Ching names into strings of '0' and '1' characters through two static lookups on the
 * partial NativeData class. One maps a full hexagram name to six characters, the other maps a
 * trigram key to three characters. Both match exact strings, hold no state and return string.Empty
 * when nothing matches, so callers can test for an empty result instead of catching an error. The
 * six-character codes are consistent with the three-character ones: each hexagram string is the
 * lower trigram's code followed by the upper trigram's code.
 */
using UnityEngine;
public partial class NativeData
{
    /// <summary>
    /// Returns the six-character code for one of the 64 hexagram names written in full, such as
    /// "水天需". The match is exact and ordinal, so a short name like "需", extra whitespace or a
    /// traditional-character variant gets no code.
    /// </summary>
    public static string guamingbianma(string guaming)
    {
        // Starts empty so that an unmatched name, or a null argument (a string switch sends null
        // to default), comes back as string.Empty rather than null.
        string guamingbianma = string.Empty;
        switch (guaming)
        {
            // In each name the first image is the upper trigram and the second the lower, but the
            // code puts the lower first. For example, 水天需 gives "111010": 天 is 乾 "111" from
            // shangxiaguabianma, then 水 is 坎 "010". 天水讼 reverses the pair to give "010111".
            case "乾为天":
                guamingbianma = "111111";
                break;
            case "坤为地":
                guamingbianma = "000000";
                break;
            case "水雷屯":
                guamingbianma = "100010";
                break;
            case "山水蒙":
                guamingbianma = "010001";
                break;
            case "水天需":
                guamingbianma = "111010";
                break;
            case "天水讼":
                guamingbianma = "010111";
                break;
            case "地水师":
                guamingbianma = "010000";
                break;
            case "水地比":
                guamingbianma = "000010";
                break;
            case "风天小畜":
                guamingbianma = "111011";
                break;
            case "天泽履":
                guamingbianma = "110111";
                break;
            case "天地否":
                guamingbianma = "000111";
                break;
            case "地天泰":
                guamingbianma = "111000";
                break;
            case "天火同人":
                guamingbianma = "101111";
                break;
            case "火天大有":
                guamingbianma = "111101";
                break;
            case "地山谦":
                guamingbianma = "001000";
                break;
            case "雷地豫":
                guamingbianma = "000100";
                break;
            case "泽雷随":
                guamingbianma = "100110";
                break;
            case "山风蛊":
                guamingbianma = "011001";
                break;
            case "地泽临":
                guamingbianma = "110000";
                break;
            case "风地观":
                guamingbianma = "000011";
                break;
            case "火雷噬嗑":
                guamingbianma = "100101";
                break;
            case "山火贲":
                guamingbianma = "101001";
                break;
            case "山地剥":
                guamingbianma = "000001";
                break;
            case "地雷复":
                guamingbianma = "100000";
                break;
            case "天雷无妄":
                guamingbianma = "100111";
                break;
            case "山天大畜":
                guamingbianma = "111001";
                break;
            case "山雷颐":
                guamingbianma = "100001";
                break;
            case "泽风大过":
                guamingbianma = "011110";
                break;
            case "坎为水":
                guamingbianma = "010010";
                break;
            case "离为火":
                guamingbianma = "101101";
                break;
            case "泽山咸":
                guamingbianma = "001110";
                break;
            case "雷风恒":
                guamingbianma = "011100";
                break;
            case "天山遁":
                guamingbianma = "001111";
                break;
            case "雷天大壮":
                guamingbianma = "111100";
                break;
            case "火地晋":
                guamingbianma = "000101";
                break;
            case "地火明夷":
                guamingbianma = "101000";
                break;
            case "风火家人":
                guamingbianma = "101011";
                break;
            case "火泽睽":
                guamingbianma = "110101";
                break;
            case "水山蹇":
                guamingbianma = "001010";
                break;
            case "雷水解":
                guamingbianma = "010100";
                break;
            case "山泽损":
                guamingbianma = "110001";
                break;
            case "风雷益":
                guamingbianma = "100011";
                break;
            case "泽天夬":
                guamingbianma = "111110";
                break;
            case "天风姤":
                guamingbianma = "011111";
                break;
            case "泽地萃":
                guamingbianma = "000110";
                break;
            case "地风升":
                guamingbianma = "011000";
                break;
            case "泽水困":
                guamingbianma = "010110";
                break;
            case "水风井":
                guamingbianma = "011010";
                break;
            case "泽火革":
                guamingbianma = "101110";
                break;
            case "火风鼎":
                guamingbianma = "011101";
                break;
            case "震为雷":
                guamingbianma = "100100";
                break;
            case "艮为山":
                guamingbianma = "001001";
                break;
            case "风山渐":
                guamingbianma = "001011";
                break;
            case "雷泽归妹":
                guamingbianma = "110100";
                break;
            case "雷火丰":
                guamingbianma = "101100";
                break;
            case "火山旅":
                guamingbianma = "001101";
                break;
            case "巽为风":
                guamingbianma = "011011";
                break;
            case "兑为泽":
                guamingbianma = "110110";
                break;
            case "风水涣":
                guamingbianma = "010011";
                break;
            case "水泽节":
                guamingbianma = "110010";
                break;
            case "风泽中孚":
                guamingbianma = "110011";
                break;
            case "雷山小过":
                guamingbianma = "001100";
                break;
            case "水火既济":
                guamingbianma = "101010";
                break;
            case "火水未济":
                guamingbianma = "010101";
                break;
            // Every unlisted name falls through here and leaves the empty string in place.
            default:
                break;
        }
        // Callers should check for string.Empty before reading six characters from this result.
        return guamingbianma;
    }
    /// <summary>
    /// Returns the three-character code for a trigram key made of its name plus its index 1 to 8,
    /// for example "坎6" gives "010". A bare name such as "坎", or a name with the wrong digit such
    /// as "坎5", matches nothing and gives string.Empty.
    /// </summary>
    public static string shangxiaguabianma(string gm)
    {
        // There is no default case, so this initial empty value is what unknown keys and null
        // return.
        string bianma = string.Empty;
        switch (gm)
        {
            // These eight codes are the halves joined in guamingbianma. For example, 震4 "100"
            // followed by 离3 "101" gives "100101", the entry for 火雷噬嗑.
            case "乾1":

                bianma = "111";


                break;
            case "兑2":


                bianma = "110";


                break;
            case "离3":


                bianma = "101";


                break;
            case "震4":


                bianma = "100";



                break;
            case "巽5":



                bianma = "011";


                break;
            case "坎6":


                bianma = "010";


                break;
            case "艮7":


                bianma = "001";

                break;
            case "坤8":



                bianma = "000";

                break;
        }

        // The result is either empty or exactly three characters long, so callers can concatenate
        // two results to rebuild a hexagram code. Lower trigram first, then upper, matches
        // guamingbianma.
        return bianma;

    }

}
