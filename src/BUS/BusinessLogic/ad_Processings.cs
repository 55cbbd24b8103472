/*
 * Static helpers for the admin screens. updateLine and addLine write a line record through
 * DataAccessDA and, only when the write succeeds, reload the shared BusRouteBL.linelist so later
 * lookups see the change; both return a message string either way. The other methods are small
 * checks on form input strings.
 */
using System.Text.RegularExpressions;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.BusinessLogic
{
    class ad_Processings
    {
        public static string updateLine(BUSLineDTO input)
        {
            DataAccessDA da = new DataAccessDA();
            if (da.UpdateLine(input))
            {
                BusRouteBL.linelist = BusRouteBL.loadLineall();
                return "Chỉnh sửa liên kết thành công";
            }
            else
            {
                return "Chỉnh sửa liên kết thất bại";
            }
        }
        public static string addLine(BUSLineDTO input)
        {
            DataAccessDA da = new DataAccessDA();
            if (da.InsertLine(input))
            {
                // Clear empties the old list object before the field is pointed at the newly
                // loaded one, so any code still holding the old reference sees an empty list.
                BusRouteBL.linelist.Clear();
                BusRouteBL.linelist = BusRouteBL.loadLineall();
                return "Thêm mới một liên kết thành công";
            }
            else
            {
                return "Thêm mới một liên kết thất bại";
            }
        }


        /// <summary>
        /// True when input is strictly longer than number, e.g. "abcd" with 3 gives true and with 4
        /// gives false; a null input throws NullReferenceException.
        /// </summary>
        public static bool CheckInputValue(string input, int number)
        {
            if (input.Length > number)
                return true;
            else return false;
        }

        public static bool isAlphabetic(string input)
        {
            // Accepts one or more ASCII letters or underscores only, so an empty string, digits,
            // spaces or accented letters fail.
            Regex pattern = new Regex(@"^([a-zA-Z_]+)$");

            if (!pattern.IsMatch(input))
                return false;

            return true;
        }

        public static bool isNumberic(string input)
        {
            // One or more ASCII digits with no sign, so "" and "-5" fail; only the characters are
            // checked, not whether the number fits an int.
            Regex pattern = new Regex(@"^([0-9]+)$");

            if (!pattern.IsMatch(input))
                return false;

            return true;
        }


        /// <summary>
        /// False only for an empty string; a string of spaces counts as filled, and null throws.
        /// </summary>
        public static bool isFull(string input)
        {
            if (input.Length == 0) return false;

            return true;
        }

    }
}
