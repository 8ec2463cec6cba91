/*
 * Shows the player's money and animates the count from the old amount to a new one through a
 * CurveTicker in FixedUpdate. It also slides the spirit icon sideways by the number of digits
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyText : MonoBehaviour {

    public float textAnimationSpeed;
    public float spiritOffsetPerThousandMoneys;

    public Transform spirit;
    Vector3 spiritStartPosition;

    public int Money { get { return targetMoney; } }

    Text text;
    int startMoney;
    int currentMoney;
    int targetMoney;
    public Transform startPositionObject;

    public CurveTicker animationMotion;

    public Transform shopSpiritTarget;

    void Awake()
    {
        text = GetComponent<Text>();
        // All three counters start at the saved amount, so no animation runs until UpdateText
        // gives a different target.
        startMoney = currentMoney = targetMoney = InfiniteDataManager.GetMoneyAmount();
        text.text = targetMoney.ToString();

        spiritStartPosition = spirit.position;
        OffsetSpirit();
    }

    public void UpdateText(int newMoneyAmount)
    {
        animationMotion.ResetMotion();
        // The animation restarts from the currently shown value, so an update arriving mid-count
        // continues smoothly instead of jumping back.
        startMoney = currentMoney;
        targetMoney = newMoneyAmount;
    }

    void FixedUpdate()
    {
        // Stops ticking once the shown value reaches the target.
        if (currentMoney == targetMoney)
            return;

        float diff = targetMoney - startMoney;
        // For example, start 1000, target 3000 and a motion value of 0.25 show 1500.
        currentMoney = startMoney + (int)Mathf.Round(diff * animationMotion.Value);
        text.text = currentMoney.ToString();

        animationMotion.Tick();

        OffsetSpirit();
    }

    void OffsetSpirit()
    {
        Vector3 baseStartPosition = spiritStartPosition;
        if (startPositionObject)
            baseStartPosition = startPositionObject.position;
        // The spirit is shifted right by (6 minus the number of characters) offsets. "1500" moves
        // it 2 offsets, and text longer than 6 characters moves it left. The base is
        // startPositionObject when assigned, otherwise the position captured in Awake.
        spirit.transform.position = baseStartPosition + (6 - text.text.Length) * spiritOffsetPerThousandMoneys * Vector3.right;
    }
}
