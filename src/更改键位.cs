/*
 * Key-rebinding screen. On Awake it copies the twelve saved bindings from the 键位信息 object onto the
 * Player's PlayerMovement, labels them and hides the confirm panel. OnGUI records the most recent
 * key event into pressedKey and keyText. UpdateDate then writes pressedKey into one binding chosen
 * by index, on both the player and the 键位信息 object. Because of that, the next Awake reapplies it.
 */
using UnityEngine;
using UnityEngine.UI;

public class 更改键位 : MonoBehaviour
{
    public 键位信息 message;
    public GameObject confirmPanel;
    private PlayerMovement m;
    public  Text keyText;
    [Header("数组排列先后按键位信息.cs中的枚举顺序-1")]
    public Text[] 键位名;
    public KeyCode pressedKey;
    public float elapsedTime;
    private void Awake()
    {

        // The player is found by object name "Player", not by tag, so this needs an object named
        // exactly that.
        m = GameObject.Find("Player").GetComponent<PlayerMovement>();
        m.冲刺键 = message.冲刺键 ;
        m.跳跃键 = message.跳跃键 ;
        m.左移动 = message.左移动 ;
        m.右移动 = message.右移动 ;
        m.居合键 = message.居合键 ;
        m.格挡 = message.格挡 ;
        m.互动键位 = message.互动键位 ;
        m.攻击键 = message.攻击键 ;
        m.切换武器键 = message.切换武器键 ;
        m.技能1 = message.技能1;
        m.技能2 = message.技能2;
        m.技能3 = message.技能3;
        UpdateTexts();
        confirmPanel.SetActive(false);
    }

    public void UpdateTexts()//更改文本
    {
        // keys and names are parallel arrays of 12 entries; 键位名 must hold at least 12 Texts in the
        // same order. A label reads as the name followed by the KeyCode name, e.g. "跳跃键Space".
        KeyCode[] keys={m.冲刺键,m.跳跃键,m.左移动,m.右移动,m.居合键,m.格挡,m.互动键位,m.攻击键,m.切换武器键,m.技能1,m.技能2,m.技能3};
        string[] names={"冲刺键","跳跃键","左移动","右移动","居合斩","格挡键","互动键","攻击键","切换武器键","技能1","技能2","技能3"};
        for (int i=0; i<keys.Length; i++)
        {
            键位名[i].text=names[i]+keys[i];
        }
    }

    public void UpdateDate(int i)//int对应枚举值更改data
        
    {
        // Index mapping matches UpdateTexts: 0 dash, 1 jump, 2 left, 3 right, 4 居合, 5 block, 6
        // interact, 7 attack, 8 weapon switch, 9–11 skills. Other values change nothing.
        switch (i)
        {
            case 6: m.互动键位=pressedKey;
                message.互动键位=pressedKey;
                键位名[6].text="互动键"+pressedKey;
                break;
            case 8: m.切换武器键=pressedKey;
                message.切换武器键=pressedKey;
                键位名[8].text="切换武器键"+pressedKey;

                break;
            case 3: m.右移动=pressedKey;
                message.右移动=pressedKey;
                键位名[3].text="右移动"+pressedKey;

                break;
            case 2: m.左移动=pressedKey;
                message.左移动=pressedKey;
                键位名[2].text="左移动"+pressedKey;

                break;
            case 0: m.冲刺键=pressedKey;
                message.冲刺键=pressedKey;
                键位名[0].text="冲刺键"+pressedKey;

                break;
            case 1: m.跳跃键=pressedKey;
                message.跳跃键=pressedKey;
                键位名[1].text="跳跃键"+pressedKey;

                break;
            case 7: m.攻击键=pressedKey;
                message.攻击键=pressedKey;
                键位名[7].text="攻击键"+pressedKey;

                break;
            case 5: m.格挡=pressedKey;
                message.格挡=pressedKey;

                键位名[5].text="格挡键"+pressedKey;

                break;
            case 4: m.居合键=pressedKey;
                message.居合键=pressedKey;
                键位名[4].text="居合斩"+pressedKey;

                break;
            case 9: m.技能1=pressedKey;
                message.技能1=pressedKey;
                键位名[9].text="技能1"+pressedKey;

                break;
            case 10: m.技能2=pressedKey;
                message.技能2=pressedKey;
                键位名[10].text="技能2"+pressedKey;

                break;
            case 11: m.技能3=pressedKey;
                message.技能3=pressedKey;
                键位名[11].text="技能3"+pressedKey;

                break;
            
        }
    }

    private void OnGUI()
    {
        // Comparing the name to "None" skips events without a key, such as mouse or repaint
        // events. pressedKey keeps the last real key until another one arrives.
        if (Event.current.keyCode.ToString() != "None")
        {
            keyText.text = Event.current.keyCode.ToString();
            pressedKey = Event.current.keyCode;
        }

            
        
        
        
    }
}
