namespace PlayerCore {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PlayerCore.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressource à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Grand piano accoustique.
        /// </summary>
        internal static string Instrument0 {
            get {
                return ResourceManager.GetString("Instrument0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Piano brillant accoustique.
        /// </summary>
        internal static string Instrument1 {
            get {
                return ResourceManager.GetString("Instrument1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Piano électrique.
        /// </summary>
        internal static string Instrument10 {
            get {
                return ResourceManager.GetString("Instrument10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Effets misty.
        /// </summary>
        internal static string Instrument100 {
            get {
                return ResourceManager.GetString("Instrument100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Effets écho.
        /// </summary>
        internal static string Instrument101 {
            get {
                return ResourceManager.GetString("Instrument101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Effets science fiction.
        /// </summary>
        internal static string Instrument102 {
            get {
                return ResourceManager.GetString("Instrument102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sitar.
        /// </summary>
        internal static string Instrument103 {
            get {
                return ResourceManager.GetString("Instrument103", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Banjo.
        /// </summary>
        internal static string Instrument104 {
            get {
                return ResourceManager.GetString("Instrument104", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Shamisen.
        /// </summary>
        internal static string Instrument105 {
            get {
                return ResourceManager.GetString("Instrument105", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Koto.
        /// </summary>
        internal static string Instrument106 {
            get {
                return ResourceManager.GetString("Instrument106", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Kalimba.
        /// </summary>
        internal static string Instrument107 {
            get {
                return ResourceManager.GetString("Instrument107", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cornemuse.
        /// </summary>
        internal static string Instrument108 {
            get {
                return ResourceManager.GetString("Instrument108", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fiddle.
        /// </summary>
        internal static string Instrument109 {
            get {
                return ResourceManager.GetString("Instrument109", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Piano honky-tonk.
        /// </summary>
        internal static string Instrument11 {
            get {
                return ResourceManager.GetString("Instrument11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Shanai.
        /// </summary>
        internal static string Instrument110 {
            get {
                return ResourceManager.GetString("Instrument110", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Carillon du village.
        /// </summary>
        internal static string Instrument111 {
            get {
                return ResourceManager.GetString("Instrument111", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Glockenspiel.
        /// </summary>
        internal static string Instrument112 {
            get {
                return ResourceManager.GetString("Instrument112", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Boîte à musique.
        /// </summary>
        internal static string Instrument113 {
            get {
                return ResourceManager.GetString("Instrument113", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vibraphone.
        /// </summary>
        internal static string Instrument114 {
            get {
                return ResourceManager.GetString("Instrument114", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Marimba.
        /// </summary>
        internal static string Instrument115 {
            get {
                return ResourceManager.GetString("Instrument115", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Xylophone.
        /// </summary>
        internal static string Instrument116 {
            get {
                return ResourceManager.GetString("Instrument116", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cloches tubulaires.
        /// </summary>
        internal static string Instrument117 {
            get {
                return ResourceManager.GetString("Instrument117", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cymbalum.
        /// </summary>
        internal static string Instrument118 {
            get {
                return ResourceManager.GetString("Instrument118", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Steel Drums.
        /// </summary>
        internal static string Instrument119 {
            get {
                return ResourceManager.GetString("Instrument119", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clavinet.
        /// </summary>
        internal static string Instrument12 {
            get {
                return ResourceManager.GetString("Instrument12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bruit Syn.
        /// </summary>
        internal static string Instrument120 {
            get {
                return ResourceManager.GetString("Instrument120", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cymbale inversée.
        /// </summary>
        internal static string Instrument121 {
            get {
                return ResourceManager.GetString("Instrument121", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Respiration.
        /// </summary>
        internal static string Instrument122 {
            get {
                return ResourceManager.GetString("Instrument122", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sifflement.
        /// </summary>
        internal static string Instrument123 {
            get {
                return ResourceManager.GetString("Instrument123", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Fret.
        /// </summary>
        internal static string Instrument125 {
            get {
                return ResourceManager.GetString("Instrument125", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Reverse Cymbal.
        /// </summary>
        internal static string Instrument126 {
            get {
                return ResourceManager.GetString("Instrument126", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coup de feu.
        /// </summary>
        internal static string Instrument127 {
            get {
                return ResourceManager.GetString("Instrument127", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Harpsichord.
        /// </summary>
        internal static string Instrument13 {
            get {
                return ResourceManager.GetString("Instrument13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Celesta.
        /// </summary>
        internal static string Instrument14 {
            get {
                return ResourceManager.GetString("Instrument14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Glockenspiel.
        /// </summary>
        internal static string Instrument15 {
            get {
                return ResourceManager.GetString("Instrument15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Boîte à musique.
        /// </summary>
        internal static string Instrument16 {
            get {
                return ResourceManager.GetString("Instrument16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vibraphone.
        /// </summary>
        internal static string Instrument17 {
            get {
                return ResourceManager.GetString("Instrument17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Marimba.
        /// </summary>
        internal static string Instrument18 {
            get {
                return ResourceManager.GetString("Instrument18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Xylophone.
        /// </summary>
        internal static string Instrument19 {
            get {
                return ResourceManager.GetString("Instrument19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Grand Piano Brillant.
        /// </summary>
        internal static string Instrument2 {
            get {
                return ResourceManager.GetString("Instrument2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cloches tubulaires.
        /// </summary>
        internal static string Instrument20 {
            get {
                return ResourceManager.GetString("Instrument20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Orgue Drawbar.
        /// </summary>
        internal static string Instrument21 {
            get {
                return ResourceManager.GetString("Instrument21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Orgue de percussion.
        /// </summary>
        internal static string Instrument22 {
            get {
                return ResourceManager.GetString("Instrument22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Orgue rock.
        /// </summary>
        internal static string Instrument23 {
            get {
                return ResourceManager.GetString("Instrument23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Orgue à l&apos;église.
        /// </summary>
        internal static string Instrument24 {
            get {
                return ResourceManager.GetString("Instrument24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Orgue réeds.
        /// </summary>
        internal static string Instrument25 {
            get {
                return ResourceManager.GetString("Instrument25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Accordéon.
        /// </summary>
        internal static string Instrument26 {
            get {
                return ResourceManager.GetString("Instrument26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Harmonica.
        /// </summary>
        internal static string Instrument27 {
            get {
                return ResourceManager.GetString("Instrument27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bandonéon.
        /// </summary>
        internal static string Instrument28 {
            get {
                return ResourceManager.GetString("Instrument28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Nylon.
        /// </summary>
        internal static string Instrument29 {
            get {
                return ResourceManager.GetString("Instrument29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Grand Piano Chaud.
        /// </summary>
        internal static string Instrument3 {
            get {
                return ResourceManager.GetString("Instrument3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Acier.
        /// </summary>
        internal static string Instrument30 {
            get {
                return ResourceManager.GetString("Instrument30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Jazz.
        /// </summary>
        internal static string Instrument31 {
            get {
                return ResourceManager.GetString("Instrument31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Clean.
        /// </summary>
        internal static string Instrument32 {
            get {
                return ResourceManager.GetString("Instrument32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Muted.
        /// </summary>
        internal static string Instrument33 {
            get {
                return ResourceManager.GetString("Instrument33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Overdrive.
        /// </summary>
        internal static string Instrument34 {
            get {
                return ResourceManager.GetString("Instrument34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Distortion.
        /// </summary>
        internal static string Instrument35 {
            get {
                return ResourceManager.GetString("Instrument35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Harmonics.
        /// </summary>
        internal static string Instrument36 {
            get {
                return ResourceManager.GetString("Instrument36", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Acoustic Bass.
        /// </summary>
        internal static string Instrument37 {
            get {
                return ResourceManager.GetString("Instrument37", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Basse Fingered.
        /// </summary>
        internal static string Instrument38 {
            get {
                return ResourceManager.GetString("Instrument38", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Basse Picked.
        /// </summary>
        internal static string Instrument39 {
            get {
                return ResourceManager.GetString("Instrument39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Grand Piano Clair.
        /// </summary>
        internal static string Instrument4 {
            get {
                return ResourceManager.GetString("Instrument4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Basse Fretless.
        /// </summary>
        internal static string Instrument40 {
            get {
                return ResourceManager.GetString("Instrument40", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Basse Slap 1.
        /// </summary>
        internal static string Instrument41 {
            get {
                return ResourceManager.GetString("Instrument41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Basse Slap 2.
        /// </summary>
        internal static string Instrument42 {
            get {
                return ResourceManager.GetString("Instrument42", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Basse Synth 1.
        /// </summary>
        internal static string Instrument43 {
            get {
                return ResourceManager.GetString("Instrument43", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Basse Synth 2.
        /// </summary>
        internal static string Instrument44 {
            get {
                return ResourceManager.GetString("Instrument44", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cordes trémolos.
        /// </summary>
        internal static string Instrument45 {
            get {
                return ResourceManager.GetString("Instrument45", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cordes pizz.
        /// </summary>
        internal static string Instrument46 {
            get {
                return ResourceManager.GetString("Instrument46", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Trémolo orchestral.
        /// </summary>
        internal static string Instrument47 {
            get {
                return ResourceManager.GetString("Instrument47", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Timbales.
        /// </summary>
        internal static string Instrument48 {
            get {
                return ResourceManager.GetString("Instrument48", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ensemble de cordes 1.
        /// </summary>
        internal static string Instrument49 {
            get {
                return ResourceManager.GetString("Instrument49", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Honky-tonk Brillant.
        /// </summary>
        internal static string Instrument5 {
            get {
                return ResourceManager.GetString("Instrument5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ensemble de cordes 2.
        /// </summary>
        internal static string Instrument50 {
            get {
                return ResourceManager.GetString("Instrument50", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cordes synthétique 1.
        /// </summary>
        internal static string Instrument51 {
            get {
                return ResourceManager.GetString("Instrument51", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cordes synthétique 2.
        /// </summary>
        internal static string Instrument52 {
            get {
                return ResourceManager.GetString("Instrument52", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ahhh Choir.
        /// </summary>
        internal static string Instrument53 {
            get {
                return ResourceManager.GetString("Instrument53", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ohh Choir.
        /// </summary>
        internal static string Instrument54 {
            get {
                return ResourceManager.GetString("Instrument54", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Solo Vox.
        /// </summary>
        internal static string Instrument55 {
            get {
                return ResourceManager.GetString("Instrument55", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coup d&apos;orchestre.
        /// </summary>
        internal static string Instrument56 {
            get {
                return ResourceManager.GetString("Instrument56", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Trompette.
        /// </summary>
        internal static string Instrument57 {
            get {
                return ResourceManager.GetString("Instrument57", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Trombone.
        /// </summary>
        internal static string Instrument58 {
            get {
                return ResourceManager.GetString("Instrument58", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tuba.
        /// </summary>
        internal static string Instrument59 {
            get {
                return ResourceManager.GetString("Instrument59", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Honky-tonk Atténué.
        /// </summary>
        internal static string Instrument6 {
            get {
                return ResourceManager.GetString("Instrument6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Muted trumpet.
        /// </summary>
        internal static string Instrument60 {
            get {
                return ResourceManager.GetString("Instrument60", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cor d&apos;harmonie.
        /// </summary>
        internal static string Instrument61 {
            get {
                return ResourceManager.GetString("Instrument61", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Section de cuivre.
        /// </summary>
        internal static string Instrument62 {
            get {
                return ResourceManager.GetString("Instrument62", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Synth brass 1.
        /// </summary>
        internal static string Instrument64 {
            get {
                return ResourceManager.GetString("Instrument64", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Synth brass 2.
        /// </summary>
        internal static string Instrument65 {
            get {
                return ResourceManager.GetString("Instrument65", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Soprano sax.
        /// </summary>
        internal static string Instrument66 {
            get {
                return ResourceManager.GetString("Instrument66", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sax Alto.
        /// </summary>
        internal static string Instrument67 {
            get {
                return ResourceManager.GetString("Instrument67", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sax ténor.
        /// </summary>
        internal static string Instrument68 {
            get {
                return ResourceManager.GetString("Instrument68", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sax baryton.
        /// </summary>
        internal static string Instrument69 {
            get {
                return ResourceManager.GetString("Instrument69", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Chorus.
        /// </summary>
        internal static string Instrument7 {
            get {
                return ResourceManager.GetString("Instrument7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Flûte.
        /// </summary>
        internal static string Instrument70 {
            get {
                return ResourceManager.GetString("Instrument70", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hautbois.
        /// </summary>
        internal static string Instrument71 {
            get {
                return ResourceManager.GetString("Instrument71", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bassoon.
        /// </summary>
        internal static string Instrument72 {
            get {
                return ResourceManager.GetString("Instrument72", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clarinette.
        /// </summary>
        internal static string Instrument73 {
            get {
                return ResourceManager.GetString("Instrument73", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Picollo.
        /// </summary>
        internal static string Instrument74 {
            get {
                return ResourceManager.GetString("Instrument74", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Flûte pan.
        /// </summary>
        internal static string Instrument75 {
            get {
                return ResourceManager.GetString("Instrument75", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Bottle Blow.
        /// </summary>
        internal static string Instrument76 {
            get {
                return ResourceManager.GetString("Instrument76", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Shakuhachi.
        /// </summary>
        internal static string Instrument77 {
            get {
                return ResourceManager.GetString("Instrument77", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Flûte à whistle.
        /// </summary>
        internal static string Instrument78 {
            get {
                return ResourceManager.GetString("Instrument78", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ocarina.
        /// </summary>
        internal static string Instrument79 {
            get {
                return ResourceManager.GetString("Instrument79", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Muted.
        /// </summary>
        internal static string Instrument8 {
            get {
                return ResourceManager.GetString("Instrument8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Square Wave.
        /// </summary>
        internal static string Instrument80 {
            get {
                return ResourceManager.GetString("Instrument80", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saw Wave.
        /// </summary>
        internal static string Instrument81 {
            get {
                return ResourceManager.GetString("Instrument81", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cal Liope.
        /// </summary>
        internal static string Instrument82 {
            get {
                return ResourceManager.GetString("Instrument82", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Leader 1.
        /// </summary>
        internal static string Instrument83 {
            get {
                return ResourceManager.GetString("Instrument83", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Leader 2.
        /// </summary>
        internal static string Instrument84 {
            get {
                return ResourceManager.GetString("Instrument84", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Leader 3.
        /// </summary>
        internal static string Instrument85 {
            get {
                return ResourceManager.GetString("Instrument85", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pad 1.
        /// </summary>
        internal static string Instrument86 {
            get {
                return ResourceManager.GetString("Instrument86", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pad 2.
        /// </summary>
        internal static string Instrument87 {
            get {
                return ResourceManager.GetString("Instrument87", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pad 3.
        /// </summary>
        internal static string Instrument88 {
            get {
                return ResourceManager.GetString("Instrument88", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pad 4.
        /// </summary>
        internal static string Instrument89 {
            get {
                return ResourceManager.GetString("Instrument89", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Guitare Harmonics.
        /// </summary>
        internal static string Instrument9 {
            get {
                return ResourceManager.GetString("Instrument9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pad 5.
        /// </summary>
        internal static string Instrument90 {
            get {
                return ResourceManager.GetString("Instrument90", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pad 6.
        /// </summary>
        internal static string Instrument91 {
            get {
                return ResourceManager.GetString("Instrument91", resourceCulture);
            }
        }

        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pad 7.
        /// </summary>
        internal static string Instrument92 {
            get {
                return ResourceManager.GetString("Instrument92", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pad 8.
        /// </summary>
        internal static string Instrument93 {
            get {
                return ResourceManager.GetString("Instrument93", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FX 1.
        /// </summary>
        internal static string Instrument94 {
            get {
                return ResourceManager.GetString("Instrument94", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FX 2.
        /// </summary>
        internal static string Instrument95 {
            get {
                return ResourceManager.GetString("Instrument95", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FX 3.
        /// </summary>
        internal static string Instrument96 {
            get {
                return ResourceManager.GetString("Instrument96", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FX 4.
        /// </summary>
        internal static string Instrument97 {
            get {
                return ResourceManager.GetString("Instrument97", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FX 5.
        /// </summary>
        internal static string Instrument98 {
            get {
                return ResourceManager.GetString("Instrument98", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à FX 6.
        /// </summary>
        internal static string Instrument99 {
            get {
                return ResourceManager.GetString("Instrument99", resourceCulture);
            }
        }

        internal static string NoDevicesAvailable {
            get {
                return ResourceManager.GetString("NoDevicesAvailable", resourceCulture);
            }
        }
    }
}
