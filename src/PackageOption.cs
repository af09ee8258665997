/*
 * Package options numbered 1–4; the default zero matches no member.
 */
namespace ExcelToTally
{
    public enum PackageOption
    {
        Basic = 1,
       Premium = 2,
       Lifetime = 3,
       Dravivia = 4
    }
}
