using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// Build the game's scene, or with "old" the previous version's
bool old = args.Length > 0 && args[ 0 ] == "old";
UiController ui = null;
int layers;
if ( old )
{
  GameScene.BuildOld();
  layers = UnityEngine.Object.FindObjectsOfType<MeshManager_Old>()[ 0 ].dirtLayers;
}
else
{
  ui = GameScene.BuildGame();
  layers = UnityEngine.Object.FindObjectsOfType<GameManager>()[ 0 ].dirtLayers;
}

// The first frame starts the scripts
SceneManager.RunFrame();
if ( ui != null )
{
  Vector2 size = ui.GetComponent<RectTransform>().sizeDelta;
  Console.WriteLine( "Reset button: " + size.x + " x " + size.y );
}
PrintCounts();

// Then one frame a line
string line;
while ( ( line = Console.ReadLine() ) != null )
{
  if ( !GameScene.Feed( line, ui ) )
  {
    Console.Error.WriteLine( "Can't read: " + line );
    continue;
  }

  SceneManager.RunFrame();
  PrintCounts();
}

// Prints the triangles left in each dirt layer, top layer first
void PrintCounts()
{
  Console.WriteLine( "Triangles per layer: " + string.Join( " ", GameScene.CountTriangles( layers ) ) );
}
