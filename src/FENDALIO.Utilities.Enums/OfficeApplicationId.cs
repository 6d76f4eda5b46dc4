/*
 * Identifies an Office application by number; 0 matches no member.
 */
namespace FENDALIO.Utilities.Enums
{
    public enum OfficeApplicationId
    {
        Excel = 1,
        PowerPoint = 2,
        Word = 3
    }
}
