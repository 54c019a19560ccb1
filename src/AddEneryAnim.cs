/*
 * Plays a short pop-up of a "+N" label. Init writes the number into both texts and snaps to the
 * first keyframe. Each Update then advances a timed step that interpolates alpha, scale and
 * vertical position between neighbouring entries of the static keyframe tables. When the tenth
 * step ends, the object destroys itself. A full run lasts about 1.92 s (0.07 + 7 × 0.05 + 1 +
 * 0.5).
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Character.GrowUp;

public class AddEneryAnim : MonoBehaviour
{
    /// <summary>
    /// A value of -1 means idle, so Update does nothing until Init sets it to 0. ToNextStep puts it
    /// back to -1 just before destroying the object.
    /// </summary>
    public int animationStep=-1;
    static private float positionOffset = -54;
    static public int animationStepMax = 10;
    /// <summary>
    /// Seconds spent in each step, with one entry per step (10). Step 8 lasts 1 s and has equal
    /// start and end values, so the label holds still before the last 0.5 s step drifts up and
    /// fades out.
    /// </summary>
    static public float[] stepTime = new float[]     {0.07f,             0.05f,      0.05f,    0.05f,   0.05f,   0.05f,   0.05f,   0.05f,   1f,    0.5f };
    /// <summary>
    /// Keyframe k is the start of step k and keyframe k+1 is its end, so this table and the scale
    /// and alpha tables need animationStepMax + 1 entries (11). After the offset, y runs 366 → 387
    /// → 403 → 417, holds, then rises to 466 in the last step.
    /// </summary>
    static public float[] stepPosition = new float[]{
        (420f                + positionOffset), 
          (441f                + positionOffset), 
          (457f                + positionOffset), 
          (471f                + positionOffset), 
          (471f                + positionOffset), 
          (471f                + positionOffset), 
          (471f                + positionOffset), 
          471f                + positionOffset, 
          471f                 + positionOffset, 
          471f                 + positionOffset ,
           (520f                + positionOffset)
    };
    /// <summary>
    /// Scale overshoots to 1.2 by the end of step 2, then settles back to 1 by the end of step 7.
    /// </summary>
    static public float[] stepScale = new float[]                        {0.45f,             0.754f,     0.99f,     1.2f,    1.144f,   1.096f,   1.056f,    1.024f,    1f,     1f,      1f
    };
    static public float[] stepAlpha=new float[]{0.3f,0.58f,0.8f,1f,1f,1f,1f,1f,1f,1f,0.2f};
    public Transform original;
    public Text lv;
    public Text lveffect;
    private bool isChange;
    public float animationTime;

    // Use this for initialization
    void Start()
    {    
    }


    public void Init(int num)
    {
           lv.text = "+" +num.ToString();
               lveffect.text = "+" + num.ToString();
               nowScale = stepScale[0];
               nowAlpha = stepAlpha[0];
               nowPos = stepPosition[0];
            SetColor(nowAlpha);
            original.localScale = Vector3.one * nowScale;
            original.localPosition = new Vector3(0f, nowPos,0f);
        animationTime = 0;
        animationStep = 0;
    }


    private float nowScale=1;
    private float nowPos=1;
    private float nowAlpha = 1;


    // Update is called once per frame
    void Update()
    {
        if (animationStep < 0 || animationStep >= AddEneryAnim.animationStepMax)
        {
            return;
        }
        ShowAnimationWithStep();
    }

    private void ShowAnimationWithStep()
    {
        animationTime += Time.deltaTime;

        bool stepEnded = false;
        // Clamping the time to the step length makes the last frame of a step land exactly on its
        // end keyframe before the step advances.
        if (animationTime >= AddEneryAnim.stepTime[animationStep])
        {
            stepEnded = true;
            animationTime = AddEneryAnim.stepTime[animationStep];
        }

        // Fraction of the current step. For example, 0.025 s into step 1 gives 0.5, so scale =
        // 0.754 + (0.99 − 0.754) × 0.5 = 0.872.
        float persent = animationTime / AddEneryAnim.stepTime[animationStep];
        persent = GetRealChangePersentShowStep(animationStep, persent);
        nowAlpha = (AddEneryAnim.stepAlpha[animationStep] + (AddEneryAnim.stepAlpha[animationStep + 1] - AddEneryAnim.stepAlpha[animationStep]) * persent);
        nowScale=(AddEneryAnim.stepScale[animationStep] + (AddEneryAnim.stepScale[animationStep + 1] - AddEneryAnim.stepScale[animationStep]) * persent);
        nowPos=(AddEneryAnim.stepPosition[animationStep] + (AddEneryAnim.stepPosition[animationStep + 1] - AddEneryAnim.stepPosition[animationStep]) * persent);
             SetColor(nowAlpha);
        original.localScale = Vector3.one * nowScale;
        original.localPosition = new Vector3(0f, nowPos, 0f);
        if (stepEnded)
        {
            ToNextStep();
        }
    }

    private static float GetRealChangePersentShowStep(int step, float persent)
    {
        return persent;
    }


    private void ToNextStep()
    {
        animationStep++;
        animationTime = 0;

        if (animationStep >= animationStepMax)
        {
            animationStep = -1;
            Destroy(this.gameObject);
        }
    }

    void SetColor(float target)
    {

                Image[] imageArr = original.GetComponentsInChildren<Image>();
            for (int i = 0; i < imageArr.Length; i++)
        {
            Image image = imageArr[i];
            image.color = new Color(image.color.r, image.color.g, image.color.b, target);
        }
            Text[] textArr = original.GetComponentsInChildren<Text>();
            for (int i = 0; i < textArr.Length; i++)
            {
                Text text = textArr[i];
             
                text.color=new Color(text.color.r,text.color.g,text.color.b,target);
            }
    }



}
