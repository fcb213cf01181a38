/*
 * Plain data holder for a win result, built with only its win type and index, or empty.
 */
using UnityEngine;
using DG.Tweening;




public class CardWinner
{
    public int WinType;
    public int TotalIndex;
    public int Position;
    public int HighCardNumber;
    public int MidCardNumber;
    public string WinResion;

    public CardWinner(int WinType, int TotalIndex)
    {
        this.WinType = WinType;
        this.TotalIndex = TotalIndex;
    }

    /// <summary>
    /// Leaves every field at its default: zeros and a null reason.
    /// </summary>
    public CardWinner()
    {

    }
}
