/*
 * Tracks which of ten tagged trigger zones the player is in and places the monster by them.
 * OnTriggerEnter and OnTriggerExit set and clear one flag for each of the tags Area1 to Area10.
 * TakePosition reads the flags to move the monster to one of the ap transforms, and
 * TakeBackPosition returns it to main's position.
 */
using UnityEngine;

public class EnterArea : MonoBehaviour
{
    /// <summary>
    /// Several flags can be true at once when zones overlap; each stays true until the matching
    /// exit event.
    /// </summary>
    public bool area1;
    public bool area2;
    public bool area3;
    public bool area4;
    public bool area5;
    public bool area6;
    public bool area7;
    public bool area8;
    public bool area9;
    public bool area10;

    /// <summary>
    /// apN is the spawn point used when areaN decides the position.
    /// </summary>
    public Transform ap1;
    public Transform ap2;
    public Transform ap3;
    public Transform ap4;
    public Transform ap5;
    public Transform ap6;
    public Transform ap7;
    public Transform ap8;
    public Transform ap9;
    public Transform ap10;

    public Transform monster;
    public Transform main;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TakeBackPosition()
    {
        monster.position = main.position;
    }

    /// <summary>
    /// Each matching check overwrites the position, so the last true check decides. Since the
    /// single-area checks come last, the highest-numbered true flag wins. Example: with area1 and
    /// area5 true, the position is set to ap1, then ap1 again, then ap5, leaving ap5. With no flag
    /// true the monster stays where it was.
    /// </summary>
    public void TakePosition()
    {
        if (area5 && area10) {
            monster.position = ap10.position;
        }
        if (area1 && area2) {
            monster.position = ap2.position;
        }
        if (area1 && area5) {
            monster.position = ap1.position;
        }
        if (area2 && area3) {
            monster.position = ap3.position;
        }
        if (area3 && area4) {
            monster.position = ap3.position;
        }
        if (area5 && area6) {
            monster.position = ap5.position;
        }
        if (area6 && area8) {
            monster.position = ap8.position;
        }
        if (area7 && area8) {
            monster.position = ap7.position;
        }
        if (area9 && area10) {
            monster.position = ap10.position;
        }



        if (area1) {
            monster.position = ap1.position;
        }
        if (area2) {
            monster.position = ap2.position;
        }
        if (area3) {
            monster.position = ap3.position;
        }
        if (area4) {
            monster.position = ap4.position;
        }
        if (area5) {
            monster.position = ap5.position;
        }
        if (area6) {
            monster.position = ap6.position;
        }
        if (area7) {
            monster.position = ap7.position;
        }
        if (area8) {
            monster.position = ap8.position;
        }
        if (area9) {
            monster.position = ap9.position;
        }
        if (area10) {
            monster.position = ap10.position;
        }
    }

    /// <summary>
    /// Only these ten exact tags change a flag; a collider with any other tag leaves all flags as
    /// they were.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Area1") {
            area1 = true;
        }
        if (col.gameObject.tag == "Area2") {
            area2 = true;
        }
        if (col.gameObject.tag == "Area3") {
            area3 = true;
        }
        if (col.gameObject.tag == "Area4") {
            area4 = true;
        }
        if (col.gameObject.tag == "Area5") {
            area5 = true;
        }
        if (col.gameObject.tag == "Area6") {
            area6 = true;
        }
        if (col.gameObject.tag == "Area7") {
            area7 = true;
        }
        if (col.gameObject.tag == "Area8") {
            area8 = true;
        }
        if (col.gameObject.tag == "Area9") {
            area9 = true;
        }
        if (col.gameObject.tag == "Area10") {
            area10 = true;
        }


    }
    /// <summary>
    /// Clears only the flag of the zone being left, so the others stay set while their zones still
    /// hold the player.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Area1") {
            area1 = false;
        }
        if (col.gameObject.tag == "Area2") {
            area2 = false;
        }
        if (col.gameObject.tag == "Area3") {
            area3 = false;
        }
        if (col.gameObject.tag == "Area4") {
            area4 = false;
        }
        if (col.gameObject.tag == "Area5") {
            area5 = false;
        }
        if (col.gameObject.tag == "Area6") {
            area6 = false;
        }
        if (col.gameObject.tag == "Area7") {
            area7 = false;
        }
        if (col.gameObject.tag == "Area8") {
            area8 = false;
        }
        if (col.gameObject.tag == "Area9") {
            area9 = false;
        }
        if (col.gameObject.tag == "Area10") {
            area10 = false;
        }
    }

}
