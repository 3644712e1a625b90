/// <summary>
/// Steers a unit toward a target each time move_to_target is called. It casts a ray at the target
/// and walks straight at it when the ray hits the target or nothing at all; otherwise it follows a
/// waypoint list taken from the nearest grid_creator_s. Per-call counters throttle the work, so the
/// ray, the target's grid cell and the unit's own cell plus its path each refresh only after their
/// own number of calls. FixedUpdate runs pps_init once to pick the grid and cache its origin, size
/// and cell size, which every later cell conversion depends on. my_ray2 tests whether a few
/// waypoints can be skipped in a straight line.
/// </summary>
[System.Serializable]
public class pps_obj_s : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Defaults for the inspector values. A last_x of -1 means there is no usable goal cell yet.
    /// dist_rel starts at 198 so the first distance-based interval update comes on the second call
    /// to move_to_target.
    /// </summary>
    public pps_obj_s()
    {
        path_arr = new UnityScript.Lang.Array();
        curr_arr = new UnityEngine.Vector2[10000];
        last_x = -1;
        last_y = -1;
        update_interval = 100;
        last_coord_update = 100;
        ray_interval = 50;
        min_dist_from_cell = 0.7f;
        rot_speed = 0.1f;
        min_dist = 0.7f;
        diagonal = true;
        forward_numb = 3;
        corner_cut_done = 1;
        dist_rel = 198;
    }
    
    public virtual void FixedUpdate()
    {
        // one_init makes pps_init run only on the first physics step. pps_init must not run twice,
        // because it multiplies min_dist_from_cell by the cell size in place.
        if (one_init == 0)
        {
            one_init = 1;
            pps_init();
        }
    }
    
    public virtual void pps_init()
    {
        UnityEngine.GameObject[] all_pps = null;
        float grid_dist = 0;
        float min_grid_dist = 0;
        // Every object tagged tag_pps is expected to carry a grid_creator_s. The one whose centr
        // is nearest to this unit, measured with the unit's height set to 0, becomes the grid used
        // for all paths.
        all_pps = UnityEngine.GameObject.FindGameObjectsWithTag(@"tag_pps");
        i = 0;
        while (i < all_pps.Length)
        {
            grid_creator_s tmp_grid_creator_s = (grid_creator_s)all_pps[i].GetComponent("grid_creator_s");
            grid_dist = UnityEngine.Vector3.Distance(tmp_grid_creator_s.centr, new UnityEngine.Vector3(this.transform.position.x, 0, this.transform.position.z));
            // Seeding min_grid_dist just above the first distance means the first grid is always
            // taken. Later grids replace it only when strictly nearer, so ties keep the earlier
            // object.
            if (i == 0)
            {
                min_grid_dist = grid_dist + 1;
            }
            
            if (!(grid_dist >= min_grid_dist))
            {
                min_grid_dist = grid_dist;
                grid_creator_s = tmp_grid_creator_s;
            }
            
            i++;
        }
        
        // The grid origin is the creator's x and z. Cell indices are later computed as (world −
        // origin) / cell_size.
        grid_pos_x = this.grid_creator_s.transform.position.x;
        grid_pos_y = this.grid_creator_s.transform.position.z;
        grid_size_x = this.grid_creator_s.size_x;
        grid_size_y = this.grid_creator_s.size_y;
        cell_size = this.grid_creator_s.cell_size;
        base_coord_update = this.update_interval;
        // min_dist_from_cell is set as a fraction of a cell and becomes a world distance here,
        // e.g. 0.7 with cell_size 2 gives 1.4.
        min_dist_from_cell = (this.grid_creator_s.cell_size * this.min_dist_from_cell);
        // With randomly_start, each counter starts at a random value up to one below its interval,
        // so units created together refresh on different calls.
        if (this.randomly_start)
        {
            coord_upd = ((int) (UnityEngine.Random.value * this.update_interval - 1));
            last_coord_rel = ((int) (UnityEngine.Random.value * this.last_coord_update - 1));
            ray_rel = ((int) (UnityEngine.Random.value * this.ray_interval - 1));
        }
        else
        {
            // These counters start one below their intervals. The ray fires on the first
            // move_to_target call because ray_rel is compared with ==. The target-cell and path
            // refreshes use > and so fire on the second call.
            coord_upd = this.update_interval - 1;
            last_coord_rel = this.last_coord_update - 1;
            ray_rel = this.ray_interval - 1;
        }
        
    }
    
    /// <summary>
    /// The ray goes from start_pos toward the point target_pos. The hit is also kept in pps_ray.
    /// When nothing is hit its collider is null, which move_to_target reads as a clear line of
    /// sight.
    /// </summary>
    public virtual UnityEngine.RaycastHit my_ray(UnityEngine.Vector3 start_pos, UnityEngine.Vector3 target_pos)
    {
        if (this.debug_ray)
        {
            UnityEngine.Debug.DrawRay(start_pos, target_pos - start_pos, UnityEngine.Color.white);
            UnityEngine.Debug.DrawRay(start_pos, (target_pos - start_pos) * 0.1f, UnityEngine.Color.blue);
        }
        
        // When a layer is set, the ray stops at dist_to_target and skips that layer. Otherwise it
        // has unlimited length and uses the default layer mask.
        if (this.ignore_layer_number != 0)
        {
            UnityEngine.Physics.Raycast(start_pos, target_pos - start_pos, out pps_ray, dist_to_target, ~(1 << this.ignore_layer_number));
        }
        else
        {
            UnityEngine.Physics.Raycast(start_pos, target_pos - start_pos, out pps_ray);
        }
        
        return pps_ray;
    }
    
    /// <summary>
    /// All timing here is counted in calls to this method, not in seconds, and moving_speed is the
    /// distance moved per call.
    /// </summary>
    public virtual void move_to_target(UnityEngine.GameObject my_target, float moving_speed)
    {
        this.ray_rel++;
        // The raycast and the distance to the target refresh once every ray_interval calls.
        // Between refreshes, the cached ray_to_target and dist_to_target decide which branch runs
        // below.
        if (this.ray_rel == this.ray_interval)
        {
            this.ray_rel = 0;
            this.dist_to_target = UnityEngine.Vector3.Distance(this.transform.position, my_target.transform.position);
            ray_to_target = this.my_ray(this.transform.position, my_target.transform.position);
        }
        
        // With dynamical_update on, every 200 calls the path interval becomes the base interval
        // plus distance times cell_size. For example, base 100, distance 30 and cell_size 2 give
        // 160 calls, so distant units replan less often.
        if (this.dynamical_update)
        {
            this.dist_rel++;
            if (this.dist_rel == 200)
            {
                this.dist_rel = 0;
                this.dist = UnityEngine.Vector3.Distance(this.transform.position, my_target.transform.position) * cell_size;
                update_interval = ((int) (base_coord_update + dist));
            }
            
        }
        
        // A hit on something not named like the target means the view is blocked, so the grid path
        // is used. A hit on the target, or no hit at all, sends the unit straight at it.
        if (this.ray_to_target.collider != null)
        {
            if (this.ray_to_target.collider.name != my_target.name)
            {
                this.last_coord_rel++;
                // The target's cell is accepted only when it lies inside the grid and is not 1
                // (blocked). Otherwise the last accepted cell is kept. Example: grid x 10,
                // cell_size 2 and target x 15 give cell 2.
                if (this.last_coord_rel > this.last_coord_update)
                {
                    this.last_coord_rel = 0;
                    target_x = ((int) ((my_target.transform.position.x - this.grid_pos_x) / cell_size));
                    target_y = ((int) ((my_target.transform.position.z - this.grid_pos_y) / cell_size));
                    if ((((target_x >= 0) && !(target_x >= this.grid_size_x)) && (target_y >= 0)) && !(target_y >= this.grid_size_y))
                    {
                        if (this.grid_creator_s.grid_array[target_x,target_y] != 1)
                        {
                            this.last_x = target_x;
                            this.last_y = target_y;
                        }
                        
                    }
                    
                }
                
                this.coord_upd++;
                if (this.coord_upd > this.update_interval)
                {
                    this.coord_upd = 0;
                    this.pos_x = ((int) ((this.transform.position.x - this.grid_pos_x) / cell_size));
                    this.pos_y = ((int) ((this.transform.position.z - this.grid_pos_y) / cell_size));
                    // corner_cut_done 0 re-enables one corner-cutting check for the new path.
                    if (this.diagonal)
                    {
                        this.corner_cut_done = 0;
                    }
                    
                    // The bounds tests come before the grid_array read, and || stops at the first
                    // true test, so an off-grid unit never indexes the array. Raw coordinates are
                    // compared with the origin because the int cast would turn a small negative
                    // offset into cell 0. An invalid position clears last_x, so no path is
                    // requested.
                    if (((((this.transform.position.x < this.grid_pos_x) || (pos_x >= this.grid_size_x)) || (this.transform.position.z < this.grid_pos_y)) || (pos_y >= this.grid_size_y)) || (this.grid_creator_s.grid_array[pos_x,pos_y] == 1))
                    {
                        UnityEngine.MonoBehaviour.print("Incorrect position for: " + this.gameObject.name);
                        this.last_x = -1;
                    }
                    
                    // Start and goal cells are handed to the grid_creator_s through its fields, so
                    // they must be set before get_path runs.
                    if (this.last_x != -1)
                    {
                        this.grid_creator_s.target_x = this.last_x;
                        this.grid_creator_s.target_y = this.last_y;
                        this.grid_creator_s.object_x = this.pos_x;
                        this.grid_creator_s.object_y = this.pos_y;
                        this.path_arr = this.grid_creator_s.get_path();
                        this.count = 0;
                        this.curr_element = 0;
                        // The path is copied in reverse, so curr_arr[0] holds path_arr's last
                        // entry and curr_element walks forward from 0. count ends equal to the
                        // path length.
                        i = 0;
                        while (i < path_arr.length)
                        {
                            curr_arr[i] = (UnityEngine.Vector2)path_arr[path_arr.length - 1 - i];
                            count++;
                            i++;
                        }
                        
                    }
                    
                }
                
                if (this.count > 0)
                {
                    // Once the unit stands in the goal cell, it only moves forward without
                    // turning.
                    if ((this.pos_x != this.last_x) || (this.pos_y != this.last_y))
                    {
                        // The unit turns toward the waypoint chosen on the previous call, at its
                        // own height so only the heading changes. A factor of 0.1 covers a tenth
                        // of the remaining rotation per call.
                        this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(this.to_path_x, this.transform.position.y, this.to_path_y) - this.transform.position), this.rot_speed);
                        // Waypoint x and y are compared with world x and z, axis by axis. Example:
                        // with min_dist_from_cell 1.4, a unit at (5.0, 3.2) and a waypoint at
                        // (5.5, 4.0) give 0.5 and 0.8, both below 1.4, so the next waypoint is
                        // taken. The last waypoint is never passed.
                        dist_x = UnityEngine.Mathf.Abs(this.transform.position.x - curr_arr[this.curr_element].x);
                        dist_y = UnityEngine.Mathf.Abs(this.transform.position.z - curr_arr[this.curr_element].y);
                        if (((!(dist_x >= this.min_dist_from_cell) && !(dist_y >= this.min_dist_from_cell)) && (this.curr_element < this.count - 1)))
                        {
                            this.curr_element++;
                        }
                        
                        this.to_path_x = curr_arr[this.curr_element].x;
                        this.to_path_y = curr_arr[this.curr_element].y;
                        // For a corner cut, a ray of length cell_size × forward_numb is cast
                        // toward the waypoint forward_numb steps ahead. If nothing blocks it,
                        // those waypoints are skipped, and corner_cut_done becomes 1 so this
                        // happens at most once per path refresh. The cut is taken only when that
                        // waypoint lies on the current path, so a short path is never cut past
                        // its end.
                        if ((this.corner_cut_done == 0) && (this.curr_element + this.forward_numb < this.count))
                        {
                            this.diag_ray = this.my_ray2(this.transform.position, new UnityEngine.Vector3(curr_arr[this.curr_element + this.forward_numb].x, 0, curr_arr[this.curr_element + this.forward_numb].y) - this.transform.position, this.cell_size * this.forward_numb);
                            if (this.diag_ray.collider == null)
                            {
                                this.corner_cut_done = 1;
                                this.curr_element += this.forward_numb;
                            }
                            
                        }
                        
                        // Translate moves along the unit's own forward axis, which the rotation
                        // above turns toward the waypoint.
                        this.transform.Translate(UnityEngine.Vector3.forward * moving_speed);
                    }
                    else
                    {
                        this.transform.Translate(UnityEngine.Vector3.forward * moving_speed);
                    }
                    
                }
                
            }
            else
            {
                // The direct approach stops inside min_dist. Because dist_to_target refreshes only
                // with the ray, the stop can come up to ray_interval calls late.
                if (!(this.dist_to_target <= this.min_dist))
                {
                    this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(my_target.transform.position.x, this.transform.position.y, my_target.transform.position.z) - this.transform.position), this.rot_speed);
                    this.transform.Translate(UnityEngine.Vector3.forward * moving_speed);
                }
                
            }
            
        }
        else
        {
            if (!(this.dist_to_target <= this.min_dist))
            {
                this.transform.rotation = UnityEngine.Quaternion.Lerp(this.transform.rotation, UnityEngine.Quaternion.LookRotation(new UnityEngine.Vector3(my_target.transform.position.x, this.transform.position.y, my_target.transform.position.z) - this.transform.position), this.rot_speed);
                this.transform.Translate(UnityEngine.Vector3.forward * moving_speed);
            }
            
        }
        
    }
    
    /// <summary>
    /// Unlike my_ray, dir here is an offset that is normalised and cast for at most max_dist on
    /// the default layers. The hit is returned without touching pps_ray.
    /// </summary>
    public virtual UnityEngine.RaycastHit my_ray2(UnityEngine.Vector3 start_pos, UnityEngine.Vector3 dir, float max_dist)
    {
        if (this.debug_ray)
        {
            UnityEngine.Debug.DrawRay(start_pos, ((start_pos + dir) - start_pos).normalized * max_dist, UnityEngine.Color.white);
            UnityEngine.Debug.DrawRay(start_pos, ((start_pos + dir) - start_pos).normalized * 0.1f, UnityEngine.Color.blue);
        }
        
        UnityEngine.RaycastHit diag_hit;
        UnityEngine.Physics.Raycast(start_pos, ((start_pos + dir) - start_pos).normalized, out diag_hit, max_dist);
        return diag_hit;
    }
    
    /// <summary>
    /// All three counters are set one below their thresholds. The next move_to_target call recasts
    /// the ray at once, and the target-cell and path refreshes follow on the call after.
    /// </summary>
    public virtual void force_intervals()
    {
        this.coord_upd = this.update_interval - 1;
        this.last_coord_rel = this.last_coord_update - 1;
        this.ray_rel = this.ray_interval - 1;
    }
    
    /// <summary>
    /// Chosen in pps_init. move_to_target reads its grid_array and writes its start and goal
    /// fields.
    /// </summary>
    private grid_creator_s grid_creator_s;
    
    private int pos_x;
    
    private int pos_y;
    
    private UnityEngine.GameObject target;
    
    private int target_x;
    
    private int target_y;
    
    private UnityScript.Lang.Array path_arr;
    
    private int i;
    
    private int i2;
    
    private int coord_upd;
    
    private float to_path_x;
    
    private float to_path_y;
    
    /// <summary>
    /// Waypoints in travel order. Only the first count entries belong to the current path.
    /// </summary>
    private UnityEngine.Vector2[] curr_arr;
    
    private int count;
    
    private int curr_element;
    
    private float dist_x;
    
    private float dist_y;
    
    private UnityEngine.RaycastHit ray_to_target;
    
    private int last_x;
    
    private int last_y;
    
    public int update_interval;
    
    public int last_coord_update;
    
    public int ray_interval;
    
    /// <summary>
    /// Set in the inspector as a fraction of a cell and turned into world units once in pps_init.
    /// </summary>
    public float min_dist_from_cell;
    
    public float rot_speed;
    
    public float min_dist;
    
    public bool randomly_start;
    
    public bool dynamical_update;
    
    public bool diagonal;
    
    public bool debug_ray;
    
    public int ignore_layer_number;
    
    private UnityEngine.RaycastHit pps_ray;
    
    private int ray_rel;
    
    private float grid_pos_x;
    
    private float grid_pos_y;
    
    private float grid_size_x;
    
    private float grid_size_y;
    
    private float cell_size;
    
    /// <summary>
    /// How many waypoints one corner cut may skip.
    /// </summary>
    private int forward_numb;
    
    private UnityEngine.RaycastHit diag_ray;
    
    /// <summary>
    /// 0 allows one corner cut; 1 blocks further cuts until the next path refresh with diagonal on.
    /// </summary>
    private int corner_cut_done;
    
    private int dist_rel;
    
    private float dist;
    
    private int one_init;
    
    private int last_coord_rel;
    
    /// <summary>
    /// update_interval as it was at init. dynamical_update adds its distance term to this, not to
    /// the current interval.
    /// </summary>
    private int base_coord_update;
    
    private float dist_to_target;
}
