using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.DirectX.Direct3D;
using Xunit;

namespace JalviLia.Tests
{
	public class PresentationTests : DossierTemporaire
	{
		[Fact]
		public void Intro_PasseParChaqueEtapeDansLOrdre()
		{
			Jeu jeu = CreerJeu(Level(1));
			Presentation presentation = Lire<Presentation>(jeu, "_presentation");
			List<Presentation.modeSeconde> etapes = new List<Presentation.modeSeconde>();
			List<int> images = new List<int>();
			using (Sprite s = new Sprite(jeu.device))
			{
				s.Begin(SpriteFlags.AlphaBlend);
				for (int i = 0; i < 2000 && !etapes.Contains(Presentation.modeSeconde.FIN); i++)
				{
					// Every pause is already over.
					Ecrire(presentation, "_lastTick", Environment.TickCount - 60000);
					int image = Lire<int>(presentation, "_numeroImage") - 1;
					jeu.Dessiner(s);
					Presentation.modeSeconde etape = Lire<Presentation.modeSeconde>(presentation, "_mode");
					if (etape == Presentation.modeSeconde.JALVILIA_FLASH && !images.Contains(image))
						images.Add(image);
					if (!etapes.Contains(etape))
						etapes.Add(etape);
				}
				s.End();
			}

			Assert.Equal(new[] { Presentation.modeSeconde.RIEN, Presentation.modeSeconde.EVVEDOR, Presentation.modeSeconde.PRESENTE,
				Presentation.modeSeconde.RIEN2, Presentation.modeSeconde.JALVILIA_ARRIVE, Presentation.modeSeconde.RIEN3,
				Presentation.modeSeconde.JALVILIA_FLASH, Presentation.modeSeconde.RIEN4, Presentation.modeSeconde.BALLE,
				Presentation.modeSeconde.FIN }, etapes.ToArray());
			// The flash showed its 42 images, each in turn.
			Assert.Equal(Enumerable.Range(1, 42), images);
		}
	}
}
