/*
 * Controls one spawned effect object each frame. In one mode it counts TimeLive down and destroys
 * the object at zero. In the other it moves from StartPos to Destination over TimeLive seconds and
 * destroys itself on arrival. The setters choose the mode, so setting Destination must come after
 * TimeLive, because the TimeLive setter turns AutoDestroy back on.
 */
using UnityEngine;

public class MirebexEffect : MonoBehaviour
{

    /// <summary>
    /// 特效名称
    /// </summary>
    [SerializeField]
    private Enum_Effect type;
    [SerializeField]
    private Vector3 _startPos;
    [SerializeField]
    private bool _isLoop;
    [SerializeField]
    private float _timeLive;
    
    [SerializeField]
    private Vector3 _destination;
    [SerializeField]
    private bool _autoDestroy;

	[SerializeField]
	private float _deltaTime;

    /// <summary>
    /// 特效类型
    /// </summary>
    public Enum_Effect Type
    {
        get { return type; }
        set { type = value; }
    }
	
    /// <summary>
    /// 是否自动销毁
    /// </summary>
    public bool AutoDestroy
    {
        get { return this._autoDestroy; }
        set { this._autoDestroy = value; }
    }

	/// <summary>
	/// 移动的DeltaTime，用于Lerp
	/// </summary>
	public float DeltaTime
	{
		get { return this._deltaTime; }
		set { this._deltaTime = value; }
	}
	
	/// <summary>
	/// 起始移动位置
	/// </summary>
    public Vector3 StartPos
    {
        get { return this._startPos; }
        set { this._startPos = value; }
    }
	
	/// <summary>
	/// 设置存活时间
	/// </summary>
    public float TimeLive
    {
        get { return this._timeLive; }
        set { 
            // Setting TimeLive always switches to timed destruction. Update's countdown goes
            // through this setter too, which keeps both flags on.
            this._timeLive = value;
            this.IsLoop = true;
            this.AutoDestroy = true;
        }
    }
	
	/// <summary>
	/// 是否循环播放
	/// </summary>
    public bool IsLoop
    {
        get { return this._isLoop; }
        set { this._isLoop = value; }
    }

	/// <summary>
	/// 移动的终点
	/// </summary>
    public Vector3 Destination
    {
        get { return this._destination; }
        set { 
            this._destination = value;
            this.IsLoop = true;
            this.AutoDestroy = false;
        }
    }
	
	/// <summary>
	/// 自我回收
	/// </summary>
    private void clean()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 自动销毁或者移动
    /// </summary>
    void Update()
    {
        if (this.IsLoop)
        {
            if (this.AutoDestroy)
            {
                this.TimeLive -= Time.deltaTime;
                if (this.TimeLive <= 0)
                {
                    Destroy(this.gameObject);
                }
            }
            else
            {
				// DeltaTime grows by frame time divided by TimeLive. With TimeLive 0.5 at 60 fps
				// it reaches 1 after about 30 frames, and Lerp clamps it so the position lands
				// exactly on Destination.
				DeltaTime += Time.deltaTime / this.TimeLive;
				this.transform.position = Vector3.Lerp(StartPos, Destination, DeltaTime);
                if (transform.position == Destination)
                    this.clean();
            }
        }
    }
}
