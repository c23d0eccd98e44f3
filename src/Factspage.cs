/*
 * Shows one archery fact panel when the scene starts and stores its one-based number in
 * FACTS_NUMBER, which the Facebook share reads later.
 */
using UnityEngine;

public class Factspage : MonoBehaviour {

    public GameObject[] factsarr;
    public static int FACTS_NUMBER;
    /// <summary>
    /// Holds 11 facts, and fact number n uses both FACTS_STR[n-1] and factsarr[n-1], so factsarr
    /// needs at least 11 entries in the same order.
    /// </summary>
    public static string[] FACTS_STR = {"Bows were first used during 10,000–9000 BCE",
                                        "Archery is the national sport of the Kingdom of Bhutan",
                                        "Arrows in the Olympic bow events can travel upto 150 mph",
                                        "In the 1904 Olympics, archery was the only women's sport",
                                        "The country that has won most gold medals in Olympic archery is South Korea",
                                        "Archery was a development of spear throwing",
                                        "In the 1900 Summer Olympics live pigeons were used as the target in archery competition",
                                        "The modern Olympic recurve bow is based on a design over 3500 years ago (1500 BC)",
                                        "Wood and rock were used in the construction of early bows and arrows; however, aluminum alloy, fiberglass and carbon fiber are now utilized",
                                        "Archers are also known as toxophilites",
                                        "The bag that archers use to hold their arrows is called a quiver"};

    void Start () {
        // Levels 1 to 11 show their own fact, so level 5 activates factsarr[4]. Level 0 activates
        // nothing and leaves FACTS_NUMBER at its previous value.
        if(GameController.currentLevel <= 11)
        {
            if (GameController.currentLevel != 0)
            {
                FACTS_NUMBER = GameController.currentLevel;
                factsarr[GameController.currentLevel - 1].SetActive(true);
            }
        }
        else
        {
            // With int arguments Random.Range excludes the upper bound, so this picks 1 to 11, one
            // value for each fact.
            FACTS_NUMBER = Random.Range(1, 12);
            factsarr[FACTS_NUMBER - 1].SetActive(true);
        }
    }
}
