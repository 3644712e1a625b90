/// <summary>
/// A clickable tile of a grid_creator_s, addressed by pos_x and pos_y, that reads and writes the
/// shared grid_array, where 1 marks a blocked cell. It tints its plane red when blocked and white
/// otherwise. Cells can be blocked or freed with the mouse while the setup key is held, blocked by
/// colliders staying in the tile's trigger, and forced every frame by the creator's auto_border and
/// clear_all flags.
/// </summary>
[System.Serializable]
public class cell_s : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
        this.my_renderer = (UnityEngine.Renderer)this.plane.GetComponent(typeof(UnityEngine.Renderer));
        this.my_collider = (UnityEngine.BoxCollider)this.GetComponent(typeof(UnityEngine.BoxCollider));
        // Start colours the cell with its own alpha; every later redraw uses the creator's
        // cell_alpha instead.
        if (this.grid_creator_s.grid_array[(int)this.pos_x, (int)this.pos_y] == 1)
        {
            this.my_renderer.material.SetColor("_Color", new UnityEngine.Color(1, 0, 0, this.alpha));
        }
        else
        {
            this.my_renderer.material.SetColor("_Color", new UnityEngine.Color(1, 1, 1, this.alpha));
        }
        
    }
    
    public virtual void Update()
    {
        // While auto_border is set, edge cells (index 0 or size − 1 on either axis) are set back
        // to blocked every frame, so clearing one by mouse lasts only until the next frame. If
        // clear_all is also set, it runs afterwards and wins, leaving the cell at 0.
        if (this.grid_creator_s.auto_border)
        {
            if ((((this.pos_x == this.grid_creator_s.size_x - 1) || (this.pos_x == 0)) || (this.pos_y == this.grid_creator_s.size_y - 1)) || (this.pos_y == 0))
            {
                this.grid_creator_s.grid_array[(int)this.pos_x, (int)this.pos_y] = 1;
                this.redraw_cell();
            }
            
        }
        
        if (this.grid_creator_s.clear_all)
        {
            this.grid_creator_s.grid_array[(int)this.pos_x, (int)this.pos_y] = 0;
            this.redraw_cell();
        }
        
    }
    
    public virtual void OnMouseOver()
    {
        // The left button blocks and the right button frees. Holding both runs both branches in
        // the same frame and leaves the cell free.
        if (UnityEngine.Input.GetKey(this.grid_creator_s.setup_key))
        {
            if (UnityEngine.Input.GetMouseButton(0))
            {
                this.one_redraw1 = 0;
                this.one_redraw2 = 0;
                this.grid_creator_s.grid_array[(int)this.pos_x, (int)this.pos_y] = 1;
                this.my_renderer.material.SetColor("_Color", new UnityEngine.Color(1, 0, 0, this.grid_creator_s.cell_alpha));
            }
            
            if (UnityEngine.Input.GetMouseButton(1))
            {
                this.one_redraw1 = 0;
                this.one_redraw2 = 0;
                UnityEngine.MonoBehaviour.print(UnityEngine.Random.value);
                this.grid_creator_s.grid_array[(int)this.pos_x, (int)this.pos_y] = 0;
                this.my_renderer.material.SetColor("_Color", new UnityEngine.Color(1, 1, 1, this.grid_creator_s.cell_alpha));
            }
            
        }
        
    }
    
    public virtual void redraw_cell()
    {
        if (this.grid_creator_s.grid_array[(int)this.pos_x, (int)this.pos_y] == 1)
        {
            this.my_renderer.material.SetColor("_Color", new UnityEngine.Color(1, 0, 0, this.grid_creator_s.cell_alpha));
        }
        else
        {
            this.my_renderer.material.SetColor("_Color", new UnityEngine.Color(1, 1, 1, this.grid_creator_s.cell_alpha));
        }
        
    }
    
    /// <summary>
    /// While any collider stays in this trigger and fill_by_colliders is on, the cell is blocked.
    /// Nothing here frees it when the collider leaves.
    /// </summary>
    public virtual void OnTriggerStay(UnityEngine.Collider coll)
    {
        if (this.grid_creator_s.fill_by_colliders)
        {
            this.grid_creator_s.grid_array[(int)this.pos_x, (int)this.pos_y] = 1;
            this.my_renderer.material.SetColor("_Color", new UnityEngine.Color(1, 0, 0, this.grid_creator_s.cell_alpha));
        }
        
    }
    
    public grid_creator_s grid_creator_s;
    
    /// <summary>
    /// pos_x and pos_y are floats but are cast to int to index grid_array, so they must hold whole
    /// indices inside the grid.
    /// </summary>
    public float pos_x;
    
    public float pos_y;
    
    public UnityEngine.GameObject plane;
    
    private UnityEngine.Renderer my_renderer;
    
    private int rel;
    
    public float alpha;
    
    private UnityEngine.BoxCollider my_collider;
    
    private int collider_verefy;
    
    private int one_redraw1;
    
    private int one_redraw2;
}
