/*
 * At Awake, builds a ring of floor bricks around this object, set just inside PlanetRadius and
 * rotated to face outward.
 */
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public float PlanetRadius;
[SerializeField] private GameObject _floorBrick;

    void Awake()
    {
        GenerateTerrain();
    }

    private void GenerateTerrain()
    {
Vector2 brickSize = _floorBrick.GetComponent<SpriteRenderer>().bounds.size;
    float radius = PlanetRadius - brickSize.y;
            float circumference = PlanetRadius * 2 * Mathf.PI;
            // Steps by 1.9 brick widths from the full outer circumference down to just above zero;
            // each angle is that arc length divided by the inner radius.
            for (float t = circumference; t > 0; t -= brickSize.x * 1.9f)
            {
                float angle = t / radius;
                Instantiate(_floorBrick,
                    transform.position + 
                    new Vector3(Mathf.Cos(angle) * radius , Mathf.Sin(angle) * radius, 0),
                    Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg - 90), transform
                    );  
            }
    }
}
