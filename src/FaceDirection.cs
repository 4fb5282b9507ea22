/*
 * Two horizontal facings whose values are the signs -1 and 1.
 */
namespace MyLoveIsAcrossTheGap
{
    enum FaceDirection
    {
        Left = -1,
        Right = 1,
    }
}
