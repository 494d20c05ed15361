using System;
using UnityEngine;


namespace GOLib.Graphic {
	public class GUIScale {
		
		//Camera size in pixels.  Retrieved at class initialization.
		private static Rect cameraPixelRect;
		/// <summary>
		/// The camera rect is cached once. Later changes to the screen size or the main camera are
		/// not seen.
		/// </summary>
		private static bool initialized = false;
		
		public GUIScale() {
		}
		
		//Initializer to get the camera's size.
		public static void Initialize() {
			// Requires Camera.main, a camera tagged MainCamera, to exist.
			cameraPixelRect = Camera.main.pixelRect;
			initialized = true;
		}

		//Convert a Rect from a value from 0-1 to the pixel equivilent based upon camera rect
		public static Rect ConvertRectFromPercent(Rect percentRect) {
			//call Initialize if needed
			if (!initialized) {
				Initialize();
			}
			
			// Scales by the camera width and height only; the rect's own x and y offset are not
			// added. E.g. width 800 and x 0.25 give 200.
			return new Rect(
				cameraPixelRect.width * percentRect.x,
				cameraPixelRect.height * percentRect.y,
				cameraPixelRect.width * percentRect.width,
				cameraPixelRect.height * percentRect.height				
			);
		}
				
		//Convert a percent value to the pixel equivilent based upon camera width
		public static float ConvertWidthFromPercent(float percentWidth) {
			//call Initialize if needed
			if (!initialized) {
				Initialize();
			}
			
			return cameraPixelRect.width * percentWidth;
		}
		
		//Convert a percent value to the pixel equivilent based upon camera height
		public static float ConvertHeightFromPercent(float percentHeight) {
			//call Initialize if needed
			if (!initialized) {
				Initialize();
			}
			
			return cameraPixelRect.height * percentHeight;
		}
		
		//Convert a Rect from pixel values to the 0-1 equivilent based upon camera rect
		public static Rect ConvertRectToPercent(Rect pixelRect) {
			//call Initialize if needed
			if (!initialized) {
				Initialize();
			}
			
			// A camera of zero width or height makes these divisions give infinity or NaN.
			return new Rect(
				pixelRect.x / cameraPixelRect.width,
				pixelRect.y / cameraPixelRect.height,
				pixelRect.width / cameraPixelRect.width,
				pixelRect.height / cameraPixelRect.height				
			);
		}
		
		//Convert a pixel value to the percent equivilent based upon camera width
		public static float ConvertWidthToPercent(float pixelWidth) {
			//call Initialize if needed
			if (!initialized) {
				Initialize();
			}
			
			return pixelWidth / cameraPixelRect.width;
		}

		//Convert a pixel value to the percent equivilent based upon camera height
		public static float ConvertHeightToPercent(float pixelHeight) {
			//call Initialize if needed
			if (!initialized) {
				Initialize();
			}
			
			return pixelHeight/ cameraPixelRect.height;
		}
	}
}
