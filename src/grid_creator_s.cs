/*
 * Holds a grid of up to 99 by 99 cells as integer arrays. In development mode it draws one cell
 * object per cell, and it can merge blocked cells into box colliders. Outside release mode,
 * setup_mode runs every frame: it clamps settings, saves blocked cells into convert_array,
 * rebuilds cells when the size changes, and shows a top-down camera while the setup key is held.
 * grid_init must run first, as Start does, because it restores grid_array from convert_array and
 * lists free cells before anything else reads them. In release mode, get_path spreads a
 * breadth-first wave from object_x/object_y to target_x/target_y and walks back along falling wave
 * numbers, and get_free_coord picks a random cell that was free at startup.
 */
using UnityEngine;
using System;

[Serializable]
public class grid_creator_s : MonoBehaviour
{
	//Задаем переменные-----------------------------------------------
	[Header (">>>>>---RELEASE CHECKS")]
	//создаём заполненность
	public bool release;
	//билдим колайдеры
	public bool build_colliders;
	//показывать колайдеры
	public bool show_colliders;
	//---------------------------------------------------------------
	//размер ячеек
	[Header (">>>>>---GRID SETTINGS")]
	public float cell_size = 0;
	public int size_x = 0;
	public int size_y =  0;
	//переменные циклов
	private int i = 0;
	/// <summary>
	/// These counters, like i, are fields shared by every method, so a method must not call another
	/// that loops while its own counter is still in use.
	/// </summary>
	private int i2 = 0;
	private int i3 = 0;
	private int j = 0;
	//текущаяя плоскость
	private GameObject current_plane;
	/// <summary>
	/// The shown code uses three cell states: 1 is blocked, 0 is free and -1 was reached by the
	/// last wave in get_path. The 100 by 100 size leaves room for the extra index size_x or size_y
	/// that create_colliders reads, since setup_mode caps the sizes at 99.
	/// </summary>
	public int[,] grid_array = new int[100, 100];
   /// <summary>
   /// Holds the wave number at which get_path reached each cell, or 0 if unreached. The walk back
   /// follows these numbers downward, and they are cleared with the -1 marks at the start of the
   /// next call.
   /// </summary>
   private int[,] grid_array_free = new int[100, 100];
   
   //переменные волнового алгоритма
   private cell_s cell_s;
   private string for_print;
   /// <summary>
   /// Current and previous wave fronts, up to 2000 cells each. Each wave copies the front into the
   /// *2 arrays and builds the next front in array_nb_x/array_nb_y.
   /// </summary>
   private int[] array_nb_x = new int[2000];
   private int[] array_nb_y = new int[2000];
   private int[] array_nb_x2 = new int[2000];
   private int[] array_nb_y2 = new int[2000];
   private int nb_count = 0;
   private int nb_count2 = 0;
   private int wave_number = 0;
   /// <summary>
   /// Set to 1 when the wave reaches the target; it stops the search and enables the walk back.
   /// </summary>
   private int revers_wave = 0;
   private float next_x = 0;
   private float next_y = 0;
   private float curr_x = 0;
   private float curr_y = 0;
   /// <summary>
   /// Flips between 0 and 1 on each step of the walk back to change which neighbour wins ties.
   /// </summary>
   private int wave_random = 0;
   /// <summary>
   /// Start and goal cell indices read by get_path; nothing in this class sets them.
   /// </summary>
   [HideInInspector]public int object_x = 0;
   [HideInInspector]public int object_y = 0;
   [HideInInspector]public int target_x = 0;
   [HideInInspector]public int target_y = 0;
   /// <summary>
   /// Lowest wave number seen on the walk back. A neighbour is taken only if its number is nonzero
   /// and below this value.
   /// </summary>
   private int wave_q = 0;
   //--------------------------------
   //счетчик заполнения массива :грид опред(1)\свободно(0)\известно(-1)\объект(2)\цель(3)
  
  //тестовый объект
  private GameObject test_obj;
  public float cell_alpha = 0.4f;
  public float collider_alpha = 0.4f;
  public float collider_y;
  public float collider_height = 1;
   //позиция создания сетки
   public Vector3 grid_coord;
   //задать ключом setup_key
   public KeyCode setup_key = KeyCode.F8;
   
   //инспектор
   [Header (">>>>>---HELP BUTTONS")]
   //создать по границам
   public bool auto_border;
   //заполнить ячейки по коллайдерам
   public bool fill_by_colliders;
   //очистить всё
   public bool clear_all;
   
   [Header (">>>>>---CONTROL VARIABLES")]
   //контроль, для публичного массива сохранений
   public int fill_count = 0;
   /// <summary>
   /// Saved list of blocked cells with fill_count entries, holding up to 10000, one for every cell
   /// of a 99 by 99 grid. setup_mode rewrites it from grid_array and grid_init reads it back.
   /// </summary>
   public Vector2[] convert_array = new Vector2[10000];
   //контроль ПпС-камеры
   public GameObject pps_camera;
   private GameObject my_pps_camera;
   //центр заполненных ячеек
   [HideInInspector]public Vector3 centr;
   //переменная для расчетов коллайдеров
   private float collider_length = 0;
   public GameObject my_collider;
   private GameObject my_coll;
   //сколько коллайдеров создано
   private int colliders_count;
   //полигон по которому мы должны исключить ячейки из заполнения
   //exclude_count - количество ячеек в полигоне
   private Vector2[] exclude = new Vector2[100];
   private int exclude_count = 0;
	//массив сетки по горизонтали
   public int[,] grid_array_hor = new int[100, 100];
   
   public GameObject grid_cell;
   public GameObject start_point;
	//обертка для коллайдеров
   public GameObject colliders;
	//Стартовая позиция
   private Vector3 start_pos;
	//переменные для смены гридов на лету
   private float pre_cell_size, pre_size_x, pre_size_y;
   //вспомогательный массив для очистки редактайзера.
   private int[] minus_one_x = new int[10000];
   /// <summary>
   /// Every cell the last wave marked, so the next get_path can reset exactly those cells instead
   /// of clearing the whole grid.
   /// </summary>
   private int[] minus_one_y = new int[10000];
   private int minus_one_count = 0;
   //переменная центра ячейки
   private float cell_centr = 0;
   private float pre_cell_alpha;
   //Массив всех ячеек
   private Component[] all_cells;
   //массив всех камер
   private Camera[] all_camera;
   //переменная для help buttons
   private int boolean_rel = 0;
   //вспомогательные переменные
   [HideInInspector]public int updater = 0;
   /// <summary>
   /// Cells that were 0 in grid_array when grid_init ran; the list is filled once and not updated
   /// later.
   /// </summary>
   private Vector2[] free_cell_array = new Vector2[10000];
   private int free_cell_count = 0;
   //Функции-----------------------------------------------------
   //при старте сцены------------------------------------------------------------------
   public void Start() {
		// grid_init comes first so grid_array is restored from convert_array before cells or
		// colliders read it.
		grid_init();
		// In release mode no cell objects are built and start_point is destroyed; setup_mode,
		// which moves start_point, runs only outside release mode.
		if (!release) create_cells(); else Destroy(start_point);
		if (build_colliders) create_colliders();
		if (!release) print (gameObject.name + ": " + "Заполнено ячеек: " + fill_count + "; " + "Создано коллайдеров: " + colliders_count);
	}
	//-----------------------------------------------------------------------------------	
	public void Update() {
		//активируем setup только в режиме разработки
		if (!release) setup_mode();
	}
 //-------------------	
   public UnityScript.Lang.Array get_path () {
		// Outside release mode the list is returned empty. Points are the world x and z of cell
		// centres, ordered from the target back toward the object.
		UnityScript.Lang.Array path = new UnityScript.Lang.Array();
		if (release) {
		//обнуляем ранее обработанные ячейки
			i = 0;
			// Leftover -1 marks would block this wave and stale wave numbers would mislead the
			// walk back.
			while (i < minus_one_count) {
				grid_array[minus_one_x[i], minus_one_y[i]] = 0;
         grid_array_free[minus_one_x[i], minus_one_y[i]] = 0;
				i += 1;
			}
			minus_one_count = 0;
			//заполняем сетку значениями для волнового алгоритма
			array_nb_x[0] = object_x;
			array_nb_y[0] = object_y;
			nb_count = 1;
			wave_number = 0;
			revers_wave = 0;
			// Each outer pass is one wave, so a cell reached in pass k gets the number k. The
			// search ends when a pass adds no cells or the target is found.
			while (nb_count != 0) {
				wave_number += 1;
				i = 0;
				while (i < nb_count) {
					array_nb_x2[i] = array_nb_x[i];
					array_nb_y2[i] = array_nb_y[i];
					i += 1;
				}
				nb_count2 = nb_count;
				nb_count = 0;
				i = 0;
				while (i < nb_count2) { 
					//заполнения сетки
					if (array_nb_x2[i] + 1 < size_x && grid_array[array_nb_x2[i] + 1, array_nb_y2[i]] == 0) {
						grid_array[array_nb_x2[i] + 1, array_nb_y2[i]] = -1;
						minus_one_x[minus_one_count] = array_nb_x2[i] + 1;
						minus_one_y[minus_one_count] = array_nb_y2[i];
						array_nb_x[nb_count] = array_nb_x2[i] + 1;
						array_nb_y[nb_count] = array_nb_y2[i];
               grid_array_free[array_nb_x2[i] + 1, array_nb_y2[i]] = wave_number;
						minus_one_count += 1;
						nb_count += 1;
						if (target_x == array_nb_x2[i] + 1 && target_y == array_nb_y2[i]) {revers_wave = 1;}
					}
					if (array_nb_x2[i] > 0 && grid_array[array_nb_x2[i] - 1, array_nb_y2[i]] == 0) {
						grid_array[array_nb_x2[i] - 1, array_nb_y2[i]] = -1;
						minus_one_x[minus_one_count] = array_nb_x2[i] - 1;
						minus_one_y[minus_one_count] = array_nb_y2[i];
						array_nb_x[nb_count] = array_nb_x2[i] - 1;
						array_nb_y[nb_count] = array_nb_y2[i];
               grid_array_free[array_nb_x2[i] - 1, array_nb_y2[i]] = wave_number;
						minus_one_count += 1;
						nb_count += 1;
						if (target_x == array_nb_x2[i] - 1 && target_y == array_nb_y2[i]) {revers_wave = 1;}
					}
					if (array_nb_y2[i] + 1 < size_y && grid_array[array_nb_x2[i], array_nb_y2[i] + 1] == 0) {
						grid_array[array_nb_x2[i], array_nb_y2[i] + 1] = -1;
						minus_one_x[minus_one_count] = array_nb_x2[i];
						minus_one_y[minus_one_count] = array_nb_y2[i] + 1;
						array_nb_x[nb_count] = array_nb_x2[i];
						array_nb_y[nb_count] = array_nb_y2[i] + 1;
               grid_array_free[array_nb_x2[i], array_nb_y2[i] + 1] = wave_number;
						minus_one_count += 1;
						nb_count += 1;
						if (target_x == array_nb_x2[i] && target_y == array_nb_y2[i] + 1) {revers_wave = 1;}
					}
					if (array_nb_y2[i] > 0 && grid_array[array_nb_x2[i], array_nb_y2[i] - 1] == 0) {
						grid_array[array_nb_x2[i], array_nb_y2[i] - 1] = -1;
						minus_one_x[minus_one_count] = array_nb_x2[i];
						minus_one_y[minus_one_count] = array_nb_y2[i] - 1;
						array_nb_x[nb_count] = array_nb_x2[i];
						array_nb_y[nb_count] = array_nb_y2[i] - 1;
               grid_array_free[array_nb_x2[i], array_nb_y2[i] - 1] = wave_number;
						minus_one_count += 1;
						nb_count += 1;
						if (target_x == array_nb_x2[i] && target_y == array_nb_y2[i] - 1) {revers_wave = 1;}
					}
					// Clearing nb_count and moving i past the end stops both loops at once, so
					// wave_number equals the target's wave number.
					if (revers_wave == 1) {
						nb_count = 0;
						i = nb_count2;
					}
					
					i += 1;
				}
            
			}
      //reverse cycle at the end
			if (revers_wave == 1) {
				// The walk starts at the target and moves each step to a lower numbered neighbour.
				// For example, a target reached in wave 4 gives points on cells numbered 4, 3, 2
				// and 1. It ends next to the object, whose own cell is not added.
				next_x = target_x;
				next_y = target_y;
				curr_x = 0;
				curr_y = 0;
            wave_q = wave_number;
            wave_random = 0;
				// A world position is origin plus index times cell_size plus half a cell, so with
				// cell_size 2, index 3 lands at origin x + 7.
				path.Push(new Vector2(transform.position.x + target_x * cell_size + cell_centr,transform.position.z + target_y * cell_size + cell_centr));
				i = 0;
				while (i < wave_number) {
					path.Push(new Vector2(transform.position.x + next_x * cell_size + cell_centr,transform.position.z + next_y * cell_size + cell_centr));
           
           //условия выбора клеток в волновом алгоритме		
           if (wave_random==1) {					
              wave_random = 0;  
              if (grid_array_free[(int)(next_x+1),(int)next_y] < wave_q&&grid_array_free[(int)(next_x+1),(int)next_y] != 0) {
                 wave_q = grid_array_free[(int)(next_x+1),(int)next_y];
                 curr_x = next_x + 1;
                 curr_y = next_y;
              }
              if (next_x > 0 && grid_array_free[(int)(next_x-1),(int)next_y] < wave_q&&grid_array_free[(int)(next_x-1),(int)next_y] != 0) {
                 wave_q = grid_array_free[(int)(next_x-1),(int)next_y];
                 curr_x = next_x - 1;
                 curr_y = next_y;
              }
              if (next_y > 0 && grid_array_free[(int)next_x,(int)(next_y-1)] < wave_q&&grid_array_free[(int)next_x,(int)(next_y-1)] != 0) {
                 wave_q = grid_array_free[(int)next_x,(int)(next_y-1)];
                 curr_x = next_x;
                 curr_y = next_y - 1;
              }
              if (grid_array_free[(int)next_x,(int)(next_y+1)] < wave_q&&grid_array_free[(int)next_x,(int)(next_y+1)] != 0) {
                 wave_q = grid_array_free[(int)next_x,(int)(next_y+1)];
                 curr_x = next_x;
                 curr_y = next_y + 1;
              }
           }else{
              // The first step always takes this branch because wave_random starts at 0.
              wave_random = 1;
              if (grid_array_free[(int)(next_x),(int)(next_y+1)] < wave_q&&grid_array_free[(int)next_x,(int)(next_y+1)] != 0) {
                 wave_q = grid_array_free[(int)(next_x),(int)(next_y+1)];
                 curr_x = next_x;
                 curr_y = next_y + 1;
              }
              if (next_y > 0 && grid_array_free[(int)(next_x),(int)(next_y-1)] < wave_q&&grid_array_free[(int)next_x,(int)(next_y-1)] != 0) {
                 wave_q = grid_array_free[(int)(next_x),(int)(next_y-1)];
                 curr_x = next_x;
                 curr_y = next_y - 1;
              }
              if (grid_array_free[(int)(next_x+1),(int)next_y] < wave_q&&grid_array_free[(int)(next_x+1),(int)(next_y)] != 0) {
                 wave_q = grid_array_free[(int)(next_x+1),(int)next_y];
                 curr_x = next_x + 1;
                 curr_y = next_y;
              }
              if (next_x > 0 && grid_array_free[(int)(next_x-1),(int)next_y] < wave_q&&grid_array_free[(int)(next_x-1),(int)(next_y)] != 0) {
                 wave_q = grid_array_free[(int)(next_x-1),(int)next_y];
                 curr_x = next_x - 1;
                 curr_y = next_y;
              }
           }
				next_x = curr_x;
				next_y = curr_y;
				i += 1;
				}
			}
		}
		return path;
	}
	//создание колайдеров в один проход оси х
	public void create_colliders () {
		// In the first pass, each run of blocked cells along y in a column gets one collider,
		// scaled by cell_size/10 per cell as the cell objects are. Reading one index past size_y
		// closes a run that reaches the last row.
		i = 0;
		while (i < size_x) {
			collider_length = 0;
			my_coll = null;
			i2 = 0;
			while (i2 < (size_y+1)) {
				if (grid_array[i,i2] == 1) {
					grid_array_hor[i,i2] = 1;
					collider_length += 1;
					// The first cell of a run places the collider and stays unmarked in
					// grid_array_hor; each later cell of the run is marked 1.
					if (my_coll == null) {
						grid_array_hor[i,i2] = 0;
						my_coll = Instantiate(my_collider, new Vector3(transform.position.x + i*cell_size, collider_y, transform.position.z + i2*cell_size), Quaternion.Euler(0, 0, 0));
						my_coll.transform.parent = colliders.transform;
						colliders_count += 1;
					}
					my_coll.transform.localScale = new Vector3(cell_size/10,collider_height,cell_size/10*collider_length);
					} else {
						// When a run ends its marks are cleared. A one-cell run instead loses its
						// collider and keeps its mark, so grid_array_hor ends up holding 1 only on
						// blocked cells that were one-cell runs along y.
						i3 = 0;
						while (i3 < collider_length) {
							grid_array_hor[i,i2-i3] = 0;
							i3 += 1;
						}
						if (collider_length==1) {
							Destroy(my_coll);
							colliders_count -= 1;
							grid_array_hor[i,i2-1] = 1;
						}
						collider_length = 0;
						my_coll = null;
					}
			i2 += 1;
			}
			i += 1;
		}
		//создание колайдеров в один проход оси у 
		i2 = 0;
		// In the second pass, those single cells are merged along x. Single cells at x 2, 3 and 4
		// in one row share one collider three cells wide, and a lone cell gets its own.
		while (i2 < size_y) {
			 collider_length = 0;
			my_coll = null;
			i = 0;
			while (i < (size_x+1)) {
				if (grid_array_hor[i,i2] == 1) {
					collider_length += 1;
						if (my_coll == null) {
						my_coll = Instantiate(my_collider, new Vector3(transform.position.x + i*cell_size, collider_y, transform.position.z + i2*cell_size), Quaternion.Euler(0, 0, 0));
						my_coll.transform.parent = colliders.transform;
						colliders_count += 1;
						}
					// Here the run stretches the x scale, where the first pass stretched z.
					my_coll.transform.localScale = new Vector3(cell_size/10*collider_length,collider_height,cell_size/10);
				} else {
					collider_length = 0;
					my_coll = null;
				}
				i += 1;
			}
			i2 += 1;
		}			
		// Only objects tagged pps_collider that exist at this moment are made visible.
		if (show_colliders == true) {
			GameObject[] colliders_array = GameObject.FindGameObjectsWithTag("pps_collider");
			i = 0;
			while (i < colliders_array.Length) {
				colliders_array[i].GetComponent<Renderer>().enabled = true;
				++i;
			}
		}
	}
	//создание клеток / сетки
	public void create_cells() {
		// One cell object per grid cell, placed at origin plus index times cell_size on the x-z
		// plane; each gets its indices, the alpha and a reference back to this component.
		i = 0;
		while (i < size_x) {
			i2 = 0;
			while (i2 < size_y) {
				cell_s = Instantiate(grid_cell, new Vector3(transform.position.x + i*cell_size, transform.position.y, transform.position.z + i2*cell_size), Quaternion.Euler(0, 0, 0)).GetComponent<cell_s>();
				cell_s.transform.localScale = new Vector3(cell_size/10, 1, cell_size/10);
				cell_s.pos_x = i;
				cell_s.pos_y = i2;
				cell_s.grid_creator_s = this;
				cell_s.alpha = cell_alpha;
				cell_s.transform.parent = gameObject.transform;
				i2 += 1;
			}
			i += 1;
		}
   }
	//запрет на размерность сетки и тд.
	public void setup_mode () {
		// Capping at 99 keeps every index, including the size+1 scans in create_colliders, inside
		// the 100 by 100 arrays.
		if (size_x > 99) {size_x = 99;}
		if (size_y > 99) {size_y = 99;}
		
		//двигаем сетку
		transform.position = start_pos + grid_coord;
		// start_pos stays fixed, so grid_coord always offsets the grid from start_point's spot
		// rather than adding up each frame.
		start_point.transform.position = start_pos;
		
		if (cell_alpha < 0) {cell_alpha = 0;}
		if (cell_alpha > 1) {cell_alpha = 1;}
		
		if (collider_alpha < 0) {collider_alpha = 0;}
		if (collider_alpha > 1) {collider_alpha = 1;}
		
		//взвешиваем ПпС-камеру
		if (Input.GetKey(setup_key) == true) {
			// On the first held frame every camera is disabled and an orthographic camera of size
			// 0 is made. Each frame it is centred 10 units above the grid, and its size grows by
			// 20 until the grid's x origin edge and far z edge fall inside the viewport.
			Vector3 grid_screen_point = Vector3.zero;
			if (my_pps_camera == null) {
				all_camera = FindObjectsOfType<Camera>();
				i= 0;
				while (i< all_camera.Length) {
					all_camera[i].GetComponent<Camera>().enabled = false;
				i+=1;
				}
				my_pps_camera = Instantiate(pps_camera, Vector3.zero,Quaternion.identity);
				my_pps_camera.GetComponent<Camera>().orthographicSize = 0;
			}
			my_pps_camera.transform.rotation = Quaternion.Euler(90,0,0);
			Vector3 pps_position = my_pps_camera.transform.position;
			pps_position.x = (transform.position.x + cell_size*size_x /2);
			pps_position.z = (transform.position.z + cell_size*size_y/2);
			pps_position.y = (transform.position.y + 10);
			my_pps_camera.transform.position = pps_position;
			my_pps_camera.GetComponent<Camera>().orthographic = true;
			grid_screen_point.x = my_pps_camera.GetComponent<Camera>().WorldToViewportPoint(transform.position).x;
			grid_screen_point.y = my_pps_camera.GetComponent<Camera>().WorldToViewportPoint(new Vector3(transform.position.x, transform.position.y , transform.position.z + cell_size*size_y)).y;
			if (grid_screen_point.x < 0 || grid_screen_point.y > 1) {
				my_pps_camera.GetComponent<Camera>().orthographicSize = my_pps_camera.GetComponent<Camera>().orthographicSize + 20;
			}
		} else {
			// When the key is released the temporary camera is destroyed and the cameras saved in
			// all_camera are enabled again.
			if (my_pps_camera != null) {
				Destroy(my_pps_camera);
				i= 0;
				while (i< all_camera.Length) {
					all_camera[i].GetComponent<Camera>().enabled = true;
				++i;
				}
			}
		}
		//settings for fill array bu colliders
		fill_count = 0;
		// This runs every frame, so convert_array always mirrors grid_array for the next
		// grid_init.
		i = 0;
		while (i < size_x) {
			i2 = 0;
			while (i2 < size_y) {
				if (grid_array[i,i2] == 1) {
					convert_array[fill_count] = new Vector2(i,i2);
					fill_count += 1;
				}
				++i2;
			}
			++i;
		}
      // Tagged objects are children of the made colliders. Each takes collider_alpha, and its
      // parent takes collider_y and collider_height, so edits show at once.
      GameObject[] colliders_array = GameObject.FindGameObjectsWithTag("pps_collider");
		i = 0;
		while (i < colliders_array.Length) {
			colliders_array[i].GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, collider_alpha));
         Vector3 parent_position = colliders_array[i].transform.parent.position;
         parent_position.y = collider_y;
         colliders_array[i].transform.parent.position = parent_position;
         colliders_array[i].transform.parent.localScale = new Vector3(colliders_array[i].transform.parent.localScale.x, collider_height, colliders_array[i].transform.parent.localScale.z);
			colliders_array[i].GetComponent<Renderer>().enabled = true;
			++i;
		}
		//---inspector optimization for Grid field
		if (pre_cell_size != cell_size || pre_size_x != size_x || pre_size_y != size_y) {
			// The pre_ values start at 0 and grid_init never sets them, so the first setup_mode
			// call also rebuilds the cells made in Start. Cells are found by their clone name.
			all_cells = gameObject.GetComponentsInChildren(typeof(Transform));
			i = 0;
			while (i < all_cells.Length) {
				if (all_cells[i].gameObject.name == "grid_cell(Clone)") {Destroy(all_cells[i].gameObject);}
				++i;
			}
			create_cells();
			pre_cell_size = cell_size; pre_size_x = size_x; pre_size_y = size_y;
		}
		// Existing cells are told to redraw through SendMessage rather than being rebuilt.
		if (pre_cell_alpha != cell_alpha) {
			all_cells = gameObject.GetComponentsInChildren(typeof(Transform));
			i = 0;
			while (i < all_cells.Length) {
				if (all_cells[i].gameObject.name == "grid_cell(Clone)") {all_cells[i].gameObject.SendMessage("redraw_cell");}
				++i;
			}
			pre_cell_alpha = cell_alpha;
		}
		//---Help Buttons
		if (auto_border == true) {boolean_rel += 1;}
		if (fill_by_colliders == true) {boolean_rel += 1;}
		if (clear_all == true) {boolean_rel += 1;}
		// A help toggle stays on for one extra frame before it is cleared. With one toggle set,
		// the first frame takes boolean_rel from 0 to 2 and the next to 4, which passes 2, so the
		// toggles reset and updater rises.
		if (boolean_rel > 0) {
			boolean_rel += 1;
			if (boolean_rel > 2) {
				boolean_rel = 0;
				auto_border = false;
				clear_all = false;
				if (fill_by_colliders == true) {fill_by_colliders = false;}
				updater += 1;
			}
		}
	}
	//рандом будет возвращать координаты свободной ячейки в грид, которая не является объектом, целью, или колайдером
	public Vector2 get_free_coord () {
		// Random.value lies between 0 and 1. With 10 free cells and a value of 0.55, ceil(5.5 - 1)
		// picks index 5.
		int cell_index = (int)Mathf.Max(Mathf.Ceil(UnityEngine.Random.value*free_cell_count-1), 0);
		// Returns the world x and z of that cell's centre, the same form as the points from
		// get_path.
		return new Vector2(transform.position.x + free_cell_array[cell_index].x*cell_size + cell_centr,transform.position.z + free_cell_array[cell_index].y*cell_size + cell_centr);
  }
        
	public void grid_init() {
		start_pos = transform.position;
		transform.position = start_pos + grid_coord;
   
		//изменяем сетку по контрольному массиву(сохранению)
		i = 0;
		// Restores the blocked cells saved by setup_mode before anything reads grid_array.
		while (i < fill_count) {
			grid_array[(int)convert_array[i].x,(int)convert_array[i].y] = 1;
		i += 1;}
		
		i = 0;
		while (i < size_x) {
			i2 = 0;
			while (i2 < size_y) {
				if (grid_array[i,i2] == 0) {
					free_cell_array[free_cell_count] = new Vector2(i,i2);
					free_cell_count += 1;
				}
			i2 += 1;}
		i += 1;}
		//вычисляем центр заполненных ячеек
		centr = new Vector3((transform.position.x + (size_x*cell_size) / 2)  , 0, (transform.position.z + (size_y*cell_size) / 2));
		//определям центр ячейки
		cell_centr = cell_size / 2;
		// Keeps setup_mode from sending a redraw on its first frame.
		pre_cell_alpha = cell_alpha;
	}
}
