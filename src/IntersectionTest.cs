/*
 * Reports whether any bounds in one collider array overlap any in the other, stopping at the first
 * pair; an empty array gives false.
 */
using UnityEngine;

public class IntersectionTest : MonoBehaviour {
		public static bool testTwoObjects(Collider[] collidersA, Collider[] collidersB) {
			for (int i = 0; i < collidersA.Length; i++) {
				for (int j = 0; j < collidersB.Length; j++) {
					if (collidersA[i].bounds.Intersects(collidersB[j].bounds)) {
						return true;
					}		
				}	
			}
			
			return false;
		}
}
