/*
 * Plain class holding an array of card objects; its Start and Update are empty.
 */
using UnityEngine;

public class HiLoCards
{
    public GameObject[] cardInstance;

    void Start()
    {

    }

    void Update()
    {

    }
}
