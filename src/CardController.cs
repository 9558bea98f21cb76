/*
 * Runs a ring of animated cards. CardLeft and CardRight play exit and entry animations on the
 * current card and one neighbour. NextLeft and NextRight hold the indices on either side of
 * CurrentCard and wrap at the array ends. Update adds frame time to a timer capped at 5 seconds,
 * and a switch only runs when more than 1.1 seconds have passed since the last one.
 */
using UnityEngine;

public class CardController : MonoBehaviour
{
    [SerializeField] Animator[] Cards;

    public int CurrentCard;

    public int NextRight;
    public int NextLeft;
    float SwitchTimer;

    // Start is called before the first frame update
    void Start()
    {
        
        CurrentCard = 0;
        NextRight = 1;
        // With three cards, NextLeft starts at 2, so the left neighbour of card 0 wraps to the
        // last card.
        NextLeft = Cards.Length -1;

        for(int i = 1; i < Cards.Length; i++)
        {
            Cards[i].Play("Offscreen");
        }
    }

    // Update is called once per frame
    void Update()
    {
        SwitchTimer += Time.deltaTime;

        if(SwitchTimer > 5f)
        {
            SwitchTimer = 5f;
        }
    }

    public void CardLeft()
    {
        if(SwitchTimer > 1.1f)
        {
            Cards[CurrentCard].Play("ToLeft");
            Cards[NextLeft].Play("FromRight");
            CurrentCard = NextLeft;

            // Both neighbours step down by one and wrap. For example, with three cards and current
            // 0, a left move makes current 2, NextLeft 1 and NextRight 0.
            NextLeft = NextLeft - 1 >= 0 ? NextLeft - 1: Cards.Length - 1;
            NextRight = NextRight - 1 >= 0 ? NextRight - 1 : Cards.Length - 1;

            SwitchTimer = 0f;
        }
    }

    public void CardRight()
    {
        if (SwitchTimer > 1.1f)
        {
            Cards[CurrentCard].Play("ToRight");
            Cards[NextRight].Play("FromLeft");
            CurrentCard = NextRight;

            // This mirrors CardLeft, stepping both neighbours up by one and wrapping past the last
            // index to 0.
            NextLeft = NextLeft + 1 <= Cards.Length - 1 ? NextLeft + 1 : 0;
            NextRight = NextRight + 1 <= Cards.Length - 1 ? NextRight + 1: 0;

            SwitchTimer = 0f;
        }
    }

    void OnEnable()
    {
        for(int i = 0; i < Cards.Length; i++)
        {
            // The current card is left alone so it stays visible when the object is re-enabled.
            if(i != CurrentCard)
                Cards[i].Play("Offscreen");
        }
    }
}
