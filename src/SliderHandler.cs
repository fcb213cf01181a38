/*
 * Turns a 0–16 slider into the table's boot, max bet and pot, each doubling per step from 4, 512
 * and 8192, and shows them in words. CreatePrivateTable reads the three public values when a table
 * is created.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using System;

public class SliderHandler : MonoBehaviour
{
    public Slider SliderBar;
    public Text TextInitialBootBetValue;
    public Text TextPotValue;
    public GameObject ErrorText;

    public decimal IntialBootAmount, MaxBetValue, PotValue;

    void Start()
    {
        SetDefaultValueOnUI();

        SliderBar.onValueChanged.AddListener(delegate {
            // Any slider move hides the error that CreatePrivateTable shows for too few chips.
            ErrorText.SetActive(false);
            ChangeValueOnClick();
        });

    }

    void SetDefaultValueOnUI()
    {
        IntialBootAmount = 4;
        MaxBetValue = 512;
        PotValue = 8192;
        SliderBar.minValue = 0;  //Set the min slider value to 0
        SliderBar.maxValue = 16;  //Set the max slider value to 16
        TextInitialBootBetValue.text = CommonUtils.getCoinsInWord(IntialBootAmount) + "/" + CommonUtils.getCoinsInWord(MaxBetValue);
        TextPotValue.text = CommonUtils.getCoinsInWord(PotValue);
    }

    void ChangeValueOnClick()
    {

        // Rounding snaps a fractional slider position to the nearest whole step.
        int Value = Convert.ToInt32(Mathf.Round(SliderBar.value));

        // Resetting to the base values first makes the doubling start fresh each time instead of
        // compounding on the last result.
        SetDefaultValueOnUI();
        // After n doublings the values are 4·2ⁿ, 512·2ⁿ and 8192·2ⁿ; at the top step of 16 they
        // reach 262144, 33554432 and 536870912.
        for (int i = 0; i < Value; i++)
        {
            IntialBootAmount = IntialBootAmount * 2;
            MaxBetValue = MaxBetValue * 2;
            PotValue = PotValue * 2;
        }
        TextInitialBootBetValue.text = CommonUtils.getCoinsInWord(IntialBootAmount) + "/" + CommonUtils.getCoinsInWord(MaxBetValue);
        TextPotValue.text = CommonUtils.getCoinsInWord(PotValue);
    }

}
