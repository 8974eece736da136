using UnityEngine;

// The 128 x 128 cell grid of the map; a cell whose collider is on is a wall.
public class TMapCells : MonoBehaviour {
	static TMapCells FInstance=null;
	// The cell size in world units; cell (x, y) sits at (x * 0.32, y * 0.32).
	public const float CELL_SIZE=0.32f;
	public const int MAP_SIZE=128;
	public GameObject[,] MapCell_Tbl=null;
	// Sprite number of each cell, row by row (index y * 128 + x); blank art is sprite 0 everywhere.
	public int[] Bin_Tbl=new int[MAP_SIZE*MAP_SIZE];
	// 1 where a sprite number is a wall.
	public int[] MapCell_Collider2D_ary=new int[256];
	// Cells {x, y} of the island raised in map 12's lake, north of its area 1 (cell 64, 48).
	public int[,] Map12_Island_Tbl=new int[,]{
		{64,50},{65,50},{66,50},{67,50},
		{64,51},{65,51},{66,51},{67,51},
	};
	// Cells {x, y} of the bridge laid over map 38's lake, east of its area 1 (cell 76, 64).
	public int[,] Map38_Bridge_Tbl=new int[,]{
		{77,64},{78,64},{79,64},{80,64},
		{81,64},{82,64},{83,64},{84,64},
	};

	public static TMapCells Instance{
		get{
			if(FInstance==null){
				FInstance=THelper.Get_Component<TMapCells>("MapCells",true);
			}
			return FInstance;
		}
	}
	void Awake(){
		FInstance=this;
	}
	public void Builder_Map(int _mapNo){
		// The grid is made once and reused by every map.
		if(MapCell_Tbl==null){
			MapCell_Tbl=new GameObject[MAP_SIZE,MAP_SIZE];
			for(int y=0;y<MAP_SIZE;y++){
				for(int x=0;x<MAP_SIZE;x++){
					GameObject _cell=new GameObject("MapCell");
					_cell.transform.SetParent(transform);
					_cell.transform.position=new Vector3(x*CELL_SIZE,y*CELL_SIZE,0);
					_cell.AddComponent<TMapCell>();
					_cell.AddComponent<BoxCollider2D>();
					MapCell_Tbl[x,y]=_cell;
				}
			}
		}
		for(int y=0;y<MAP_SIZE;y++){
			for(int x=0;x<MAP_SIZE;x++){
				Set_Cell(x,y,Bin_Tbl[y*MAP_SIZE+x]);
			}
		}
		// A raised island and a laid bridge stay after a rebuild or a load.
		if((_mapNo==12)&&TGameData.Instance.Map12_Lake_Flag){
			for(int i=0;i<Map12_Island_Tbl.GetLength(0);i++){
				int _x=Map12_Island_Tbl[i,0];
				int _y=Map12_Island_Tbl[i,1];
				Set_Cell(_x,_y,Bin_Tbl[_y*MAP_SIZE+_x]);
			}
		}
		if((_mapNo==38)&&TGameData.Instance.Map38_Lake_Flag){
			for(int i=0;i<Map38_Bridge_Tbl.GetLength(0);i++){
				// Sprite 154 is bridge, no wall.
				Set_Cell(Map38_Bridge_Tbl[i,0],Map38_Bridge_Tbl[i,1],154);
			}
		}
	}
	// Sprite and collider of one cell.
	void Set_Cell(int _x,int _y,int _sprNo){
		MapCell_Tbl[_x,_y].GetComponent<TMapCell>().SprNo=_sprNo;
		MapCell_Tbl[_x,_y].GetComponent<BoxCollider2D>().enabled=(MapCell_Collider2D_ary[_sprNo]!=0);
	}
}
