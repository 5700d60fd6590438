/*
 * Builds a lyric quiz. The constructor fills TotalQuestion with sentence lines, each tagged with a
 * song and an artist, and QuestionDisplay turns a random selection of them into multiple-choice
 * questions. SelectQuestions takes a level-dependent number of lines out of TotalQuestion itself,
 * so the pool shrinks as questions are chosen. For each chosen line, OtherQuestions draws three
 * distractors from what remains, each from a song or artist different from the answer's and from
 * each other's. QuestionDisplay then shuffles the four lines and sets a question type; the draws
 * use _rnd and the count uses _gameLevel, neither of which is declared in this class.
 */
using Bridenex.MBoss.V3;
using System;
using System.Collections.Generic;
using System.Linq;

namespace mbossService.DataObjects
{
    /// <summary>
    /// _rnd and _gameLevel are used here but declared in QuestionManagement; the constructor hands
    /// gameLevel to that base constructor.
    /// </summary>
    public class QuestionManagementText : QuestionManagement
    {
        /// <summary>
        /// Each call builds its own TotalQuestion from new Textline objects, so the removals
        /// SelectQuestions makes on one instance never reach another instance.
        /// </summary>
        public QuestionManagementText(string appName, byte gameLevel, bool isTest) : base (gameLevel)
        {
            // The list must exist before the loop below adds to it.
            TotalQuestion = new List<Textline>();
            // Each MbText below supplies one quiz line, which the loop copies into a Textline.
            // Every entry carries the same ArtistName, so the distinct-artist count in
            // QuestionDisplay is 1 and songOnly holds whenever isArtist is false. Entries that
            // share a SongName form one group when OtherQuestions keeps distractors apart by song.
            foreach (var item in new List<MbText>()
            {
                new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Homme de l'ombre",SentenceId ="b2o-00001",
                SentenceText ="On m'a détruit déporté de Gorée pendant que les truies font des portées de porcs.",DisplayName = "Lunatic"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Homme de l'ombre",SentenceId ="b2o-00002",
                SentenceText ="Chouf le monde est flingué, je m'en bats la race car...je sais ça va sauter jusqu'en Alaska.",DisplayName = "Lunatic"},
                new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Les vrais savent b2o",SentenceId ="b2o-00003",
                SentenceText ="Merci aux pieux, leurs prophéties, aux gens biens ou moins biens dans le mauvais il y'a du bon aussi.",DisplayName = "Lunatic"},
                new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Les vrais savent b2o",SentenceId ="b2o-00004",
                SentenceText ="Mate ce que mes frères font, veulent pas de cette vie-là.J'aimerais revaloriser les miens comme le franc CFA.",DisplayName = "Lunatic"},
                new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Les vrais savent b2o",SentenceId ="b2o-00005",
                SentenceText ="J'incite personne, (...) Je suis ici de passage, je dis ce que j'ai en tête même si c'est grave",DisplayName = "Lunatic"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Les vrais savent b2o",SentenceId ="b2o-00006",
                SentenceText ="Dis - toi bien fiston qu'ils nous ont mis en chien mais ils ne savent pas ce qu'ils font les pauvres, quand ça va péter mort à celui qui les sauve leur dernière vision sera un gun et un chauve",DisplayName = "Lunatic"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Banlieue",SentenceId ="b2o-00007",
                SentenceText ="Afrika Bambataa me cherche pour homicide",DisplayName = "RimK ft Booba"},
                new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Banlieue",SentenceId ="b2o-00087",
                SentenceText ="Il est toujours minuit à ma montre et mes lyrics puent le tiers monde, kho c'est B2O ne représente pas ceux qui plaisantent",DisplayName = "RimK ft Booba"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Banlieue",SentenceId ="b2o-00087",
                SentenceText ="La banlieue c'est dangeureux, t' as raison de te chier dessus",DisplayName = "RimK ft Booba"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Cru(C'est nous la rue)",SentenceId ="b2o-00087",
                SentenceText ="La banlieue c'est dangereux, t'as raison d'te chier d'ssus La police n'y peut rien, le rap part en cette-su",DisplayName = "Rohff feat Booba, Rimk"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Cru(C'est nous la rue)",SentenceId ="b2o-00013",
                SentenceText ="J'attire la foudre, je ne fais pas trop de concerts en plein air.",DisplayName = "Rohff feat Booba, Rimk"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Tout ce qu'On connait",SentenceId ="b2o-00012",
                SentenceText ="Les gens parlent d'amour..Moi je te parle de ce que j'connais.",DisplayName = "Booba ft Nessbeal"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Tout ce qu'On connait",SentenceId ="b2o-00014",
                SentenceText ="J'attire la foudre, j'fais pas trop de concerts en plein air.",DisplayName = "Booba ft Nessbeal"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Tout ce qu'On connait",SentenceId ="b2o-00016",
                SentenceText ="Ce qui ne tue pas rend plus fort ou handicapé.",DisplayName = "Booba ft Nessbeal"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Locked Up",SentenceId ="b2o-00017",
                SentenceText ="Tout le monde y est allergique(la prison), certains craquent, tremblent, certains se coupent les veines, certains se pendent pour être à l'air libre.",DisplayName = "Booba ft Akon"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Locked Up",SentenceId ="b2o-00019",
                SentenceText ="Premier samedi du mois ton A.D.N.dans un Kleenex .",DisplayName = "Booba ft Akon"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Locked Up",SentenceId ="b2o-00237",
                SentenceText ="Le crime paie jusqu'à la perquise",DisplayName = "Booba ft Akon"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="B.O. (Banlieue Ouest)",SentenceId ="b2o-00238",
                SentenceText ="Les colons nous l'ont mise profond, à l'envers on va leur faire mate un peu ce que les khos font",DisplayName = "Booba"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="swiss franc",SentenceId ="b2o-00237",
                SentenceText ="Ça y est pas du tout, chaîne énorme, mal au cou, Morray on va te prendre à poil, BANG ! #LaureManaudou..",DisplayName = "Ryan Leslie ft Booba"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Die Art, Wie Wir Leben",SentenceId ="b2o-00238",
                SentenceText ="Ils veulent tremper nos plumes dans le formol, refusent nos textes. On persévère : pour nous quand c'est rouge, c'est vert.. Dénigré, immigré de pères et mères",DisplayName = "Bushido ft Booba"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Die Art, Wie Wir Leben",SentenceId ="b2o-00239",
                SentenceText ="Manie la langue de Voltaire, je suis connu communautaire",DisplayName = "Bushido ft Booba"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Die Art, Wie Wir Leben",SentenceId ="b2o-00240",
                SentenceText ="''L'Union fait la Force'' dit le drapeau haïtien.",DisplayName = "Bushido ft Booba "},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Money on my mind(Remix)",SentenceId ="b2o-00241",
                SentenceText ="On ne pourra pas s’entendre, comme entre sunnites et salafistes",DisplayName = "Lil Wayne ft Booba"},
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Money on my mind(Remix)",SentenceId ="b2o-00242",
                SentenceText ="Rien à foutre passe moi les menottes, j’suis MC(scie) à métaux !Depuis la nuit des temps c’est très très dur d’être un négro !",DisplayName = "Lil Wayne ft Booba"},
           
                 new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Intro(Mauvais oeil)",SentenceId ="b2o-00021",
                 SentenceText ="Il y a bien longtemps, on était roi, aujourd'hui c'est niqué mais on va pas leur servir de proie.",DisplayName = "Lunatic"},
                  new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Intro(Mauvais oeil)",SentenceId ="b2o-00022",
                  SentenceText ="Les derniers seront les premiers.",DisplayName = "Lunatic"},
                   new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Pas le temps pour les regrets",SentenceId ="b2o-00023",
                   SentenceText ="Pas le temps pour les regrets, les erreurs n'appartiennent qu'à nous-mêmes né pour amener ma part de progrès.",DisplayName = "Lunatic"},
                   new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Groupe sanguin",SentenceId ="b2o-00024",
                   SentenceText ="La vie c’est dur, ça fait mal dès que ça commence... C'est pour ça qu’on pleure tous à la naissance.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="L'effort de paix",SentenceId ="b2o-00025",
                     SentenceText ="Atmosphère de guerre du hall à la gare, et vice-versa, Je ne m'étonne pas de voir nos fils faire ça.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="La lettre",SentenceId ="b2o-00026",
                     SentenceText ="Moi je veux devenir ce que j’aurais dû être.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Si tu kiffes pas",SentenceId ="b2o-00027",
                     SentenceText ="Si tu kiffes pas renoi t'écoutes pas et puis c'est tout.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Tête brulés",SentenceId ="b2o-00028",
                     SentenceText =" Ici y'a rien de tendre, rien à comprendre.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="92I",SentenceId ="b2o-00030",
                     SentenceText ="Violent comme naître à notre époque.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="HLM3",SentenceId ="b2o-00031",
                     SentenceText ="J'aime la grande vie..C'est la merde, mais je l'aime car c'est la mienne,il n'y a pas de bonheur sans problèmes.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="HLM3",SentenceId ="b2o-00032",
                     SentenceText ="je suis le bitume avec une plume.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="HLM3",SentenceId ="b2o-00033",
                     SentenceText ="Ils veulent diviser mon peuple en deux.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Avertisseurs",SentenceId ="b2o-00034",
                     SentenceText ="Je suis pas né dans l'ghetto, Je suis né à l'hosto loin des stups et des idées stupides",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Avertisseurs",SentenceId ="b2o-00035",
                     SentenceText ="On coule, mais il n'y a pas de bouées pour les babouins. C'est la crise, la lésion, la légion, dans ma région.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Avertisseurs",SentenceId ="b2o-00036",
                     SentenceText ="J'avoue sur les prières j'étais radin faut que je me rattrape ou que je défonce les portes du Paradis.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Le silence n'est pas un oubli",SentenceId ="b2o-00037",
                     SentenceText ="Tu veux que je te dise franchement, J’ai un ange à chaque épaule mais celui de gauche parle trop fort.. Ecouter le droit c’est ce que je suis censé faire.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Le silence n'est pas un oubli",SentenceId ="b2o-00038",
                     SentenceText ="Rien que du mauvais, s’ils savaient ce que j’avais s’ils pouvaient me dire quelle maladie j’ai. C’est dans mes gênes ou quoi ? Tu crois qu’ils cherchent, tu rêves ou quoi !",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Le silence n'est pas un oubli",SentenceId ="b2o-00039",
                     SentenceText ="Je perds mon temps, jusqu’à ce que je perde mon teint.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Le silence n'est pas un oubli",SentenceId ="b2o-00040",
                     SentenceText ="Je perds mon temps, sans métier, tête baissée à regarder mes pieds A rêver que je pèse et à regretter.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Le silence n'est pas un oubli",SentenceId ="b2o-00041",
                     SentenceText ="Je nique mon temps dans le vice, je veux pas finir dans le feu Mais j’ai du mal, c’est ce que je t’explique dans le disque.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Le silence n'est pas un oubli",SentenceId ="b2o-00042",
                     SentenceText ="Le monde fait flipper, mec tu sais plus rien ne m’atteint et plus je connais les hommes plus j’aime mon chien.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Mauvais Oeil",SentenceId ="b2o-00043",
                     SentenceText ="Je repense à mon clan destin de vie, le déclin, je pense qu'à gruger. Nique la justice, y'a que Dieu qui peut me juger.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Mauvais Oeil",SentenceId ="b2o-00044",
                     SentenceText ="J'ai les joues pleines de textes ils sont souvent tristes\t",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Civilisé",SentenceId ="b2o-00045",
                     SentenceText ="On veut te baiser dès que tu montes et je me demande si c'est truqué comme la Coupe du Monde donc j'emmerde tout le monde.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Civilisé",SentenceId ="b2o-00028",
                     SentenceText ="Ici y’a rien de tendre, rien à comprendre",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Civilisé",SentenceId ="b2o-00046",
                     SentenceText ="Chaque fois ça pète je reconstruis.",DisplayName = "Lunatic"},
                     new MbText(){Game ="plbooba",ArtistName ="Booba",SongName ="Civilisé",SentenceId ="b2o-00047",
                     SentenceText ="Je voulais être seul mais trop tard j'étais déjà né.",DisplayName = "Lunatic"},

                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Temps Mort", SentenceId = "b2o-00048",
                        SentenceText = "Une putain d’époque mon pote, ici il faut des putains de dorseaux, un putain de morceau et tous les blocs ont leurs Glocks.", DisplayName = "Booba" },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Indépendants", SentenceId = "b2o-00049",
                        SentenceText = "il y a la vie, ses bons côtés, moi je suis sur l'autre berge, boy je suis en écoute à la Fnac et chez les RG.", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Indépendants", SentenceId = "b2o-00050",
                        SentenceText = "Pour eux si t'es black, d'une cité ou d'une baraque, t'iras pas loin c'est 'vends du crack ou tir à 3points'.", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Indépendants", SentenceId = "b2o-00051",
                        SentenceText = "J'ai cru réussir, on m'a dit que mon sous - marin venait de Russie qu'ici y avait du R'n'B de rue.", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Ecoute bien", SentenceId = "b2o-00052",
                        SentenceText ="Si on est riches ? Ouais !Puisque nos terres sont pétrole et rubis tu sais qui je suis.", DisplayName = "Booba" },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Ecoute bien", SentenceId = "b2o-00053",
                        SentenceText = "Et je dois sortir vainqueur d'une défaite", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Ecoute bien", SentenceId = "b2o-00054",
                        SentenceText = "Crois - en mon expérience, issu d'un peuple averti, c'est B2O j'ai 423 ans.", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Ecoute bien", SentenceId = "b2o-00055",
                        SentenceText = "Casquette baissée dans mon auto, parce qu'ils contrôlent, accusent à tort mon logo, les joueurs de polo, les alligators.", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Ma Définition", SentenceId = "b2o-00056",
                        SentenceText = "Mon peuple anéanti, temporaire seulement jusqu’à la rébellion De l’Afrique et des Antilles.", DisplayName = "Booba" },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Ma Définition", SentenceId = "b2o-00057",
                        SentenceText = "C’est pousser comme une ortie parmi les roses Et ils sont trop alors j’appelle mes khos les ronces", DisplayName = "Booba" },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Ma Définition", SentenceId = "b2o-00058",
                        SentenceText = "J’voulais savoir pourquoi l’Afrique vit malement Du C.P.à la seconde ils me parlent de la Joconde et des Allemands.", DisplayName = "Booba" },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Ma Définition", SentenceId = "b2o-00059",
                        SentenceText = "J’suis pas le bienvenu, mais j’suis là. Reprends ce qu’on m’a enlevé, j’suis venu manger et chier là", DisplayName = "Booba" },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Jusqu'ici Tout Va Bien", SentenceId = "b2o-00060",
                        SentenceText = "Je bosse pour mon peuple comme Hi-Fi", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Jusqu'ici Tout Va Bien", SentenceId = "b2o-00061",
                        SentenceText = "Degré de parano rare comme un noir qui joue du piano.", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Jusqu'ici Tout Va Bien", SentenceId = "b2o-00062",
                        SentenceText = "T’inquiète, bientôt on se barre aux States ou en Tunisie ou autre part dès qu’y aura de la thune ici.", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Repose En Paix", SentenceId = "b2o-00063",
                        SentenceText ="Je dois marquer mon territoire on veut m'empêcher de pisser.", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Repose En Paix", SentenceId = "b2o-00064",
                        SentenceText = "Pé - sa en noir avec une faux, je contourne les MC's à la craie blanche", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Repose En Paix", SentenceId = "b2o-00065",
                        SentenceText = "J'suis la belle vie sous un autre angle faut pas t'inquiéter", DisplayName = "Booba" },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Repose En Paix", SentenceId = "b2o-00066",
                        SentenceText = "Je suis venu marquer mon temps malgré mon teint ni bluff, ni simagrées, c'est bien des noirs et des maghrébins", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Le Bitume Avec Une Plume", SentenceId = "b2o-00067",
                        SentenceText = "Mon frère j'voulais la gloire, J'ai eu la guerre, je l'ai faite, il y en aura d'autres et c'est la merde...", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Le Bitume Avec Une Plume", SentenceId = "b2o-00068",
                        SentenceText = "Et c'est trop tard pour foutre du mascara sur un cocard.", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Le Bitume Avec Une Plume", SentenceId = "b2o-00069",
                        SentenceText = "Trop de soucis aussi on mincit et c'est pas nouveau.", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Le Bitume Avec Une Plume", SentenceId = "b2o-00070",
                        SentenceText ="Depuis les chaînes et les bateaux je rame.. T'inquiète, aucune marque dans le dos man, je les ai dans le crâne.", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Le Bitume Avec Une Plume", SentenceId = "b2o-00071",
                        SentenceText = "Je retrace la guerre dans mes morceaux Et si je me fais canner pas besoin d'en faire une chanson", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Le Bitume Avec Une Plume", SentenceId = "b2o-00072",
                        SentenceText = "Je te résume je suis le bitume avec une plume.", DisplayName = "Booba" },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Le Bitume Avec Une Plume", SentenceId = "b2o-00073",
                        SentenceText = "J'fais du 0 à 100 en 1'10'' quand j'vois mes khos en sang", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Le Bitume Avec Une Plume", SentenceId = "b2o-00074",
                        SentenceText = "Un bon Q.I., du courage, un peu d'vice et les poulets rôtissent", DisplayName = "Booba " },
                    new MbText(){Game = "plbooba",ArtistName = "Booba",SongName = "Le Bitume Avec Une Plume", SentenceId = "b2o-00075",
                        SentenceText = "J'veux pas rapper avec les pinces, écrire mon nom sur le banc, sous écrou longtemps, mes empreintes de doigt sur le gland", DisplayName = "Booba " },
            })

            {
                // Copies all six fields one for one, so TotalQuestion holds only Textline objects
                // and the MbText entries play no further part.
                Textline text = new Textline();
                text.Game = item.Game;
                text.ArtistName = item.ArtistName;
                text.SongName = item.SongName;
                text.SentenceId = item.SentenceId;
                text.SentenceText = item.SentenceText;
                text.DisplayName = item.DisplayName;
                // Lines go in list order; that order has no effect later, because every selection
                // is drawn at a random index.
                TotalQuestion.Add(text);
            }
        }

        /// <summary>
        /// The working pool for the whole class. SelectQuestions removes each chosen line from this
        /// very list, so after one QuestionDisplay call the chosen lines are gone, and a second
        /// call on the same instance draws from the smaller remainder. Assigning a new list through
        /// the setter replaces the pool for later calls.
        /// </summary>
        public List<Textline> TotalQuestion { get; set; }

        /// <summary>
        /// Selects lines, attaches three distractors to each, shuffles the four choices and sets a
        /// question type. When isArtist is true, or songOnly holds, OtherQuestions keeps the answer
        /// and its distractors on different songs; otherwise it keeps them on different artists. It
        /// throws if the pool holds fewer lines than the level's question count, or leaves fewer
        /// than three further groups for some question.
        /// </summary>
        public List<QuestionMBText> QuestionDisplay(bool isArtist)
        {
            // A pool of fewer than four artists has no three distractors by other artists, so
            // without isArtist its distractors are kept apart by song and every question asks for
            // the song.
            var songOnly = !isArtist && TotalQuestion.Select(x => x.ArtistName).Distinct().Count() < 4;
            // songOnly was computed from the full pool, before SelectQuestions removes anything
            // from it.
            List<QuestionMBText> questionDisplay = new List<QuestionMBText>();
            QuestionMBText question;
            // Numbers the questions from 0; short is ample, since the largest count
            // SelectQuestions returns is 20.
            short i = 0;
            List<int> listIndexes;
            // SelectQuestions runs to completion before the first iteration, because it returns a
            // filled list. Every chosen line is therefore already out of TotalQuestion when the
            // first OtherQuestions call copies the pool, so no distractor can be a line that was
            // itself selected as a question.
            foreach (var item in SelectQuestions(out listIndexes))
            {
                question = new QuestionMBText();
                question.Lines = new List<Textline>();
                // Newlines are removed without inserting a space, so words on either side join
                // directly: "ab\ncd " becomes "abcd" after Trim. A carriage return inside the text
                // is left in place.
                var sentence = item.SentenceText.Replace("\n", "").Trim();
                // The quote marks become part of the stored string: abcd is stored as "abcd", with
                // a double quote at each end.
                question.Sentence = $"\"{sentence}\"";
                question.ID = item.SentenceId;
                // Answer is always the source line's song name, whatever TypeOfQuestion is set to
                // later; the artist is carried separately.
                question.Answer = item.SongName;
                question.ArtistName = item.ArtistName;
                // Capacity 4 covers the answer line plus the three distractors.
                var otherTitles = new List<Textline>(4);
                otherTitles.Add(item);
                // OtherQuestions returns exactly three lines, or throws if too few distinct
                // candidates remain after filtering.
                otherTitles.AddRange(OtherQuestions(item, isArtist || songOnly));
                var lstQuestions = new List<Textline>();
                // Moves the four lines out one at a time from random positions until otherTitles
                // is empty, a shuffle without repeats, so the answer can land in any of the four
                // slots. Example: draws of 2, 0, 1, 0 over [A, D1, D2, D3] give [D2, A, D3, D1].
                while (otherTitles.Count != 0)
                {
                    int index = _rnd.Next(0, otherTitles.Count);
                    lstQuestions.Add(otherTitles[index]);
                    otherTitles.RemoveAt(index);
                }
                // Lines was created empty for this question, so it ends up holding exactly the
                // four shuffled lines.
                question.Lines.AddRange(lstQuestions);
                // QuestionId counts from 0 while Name counts from 1: the first question gets
                // QuestionId 0 and Name "Question 1".
                question.QuestionId = i;
                question.Name = $"Question {i + 1}";
                questionDisplay.Add(question);
                i++;

            }
            // Types are set in a second pass, one draw per question, after every selection and
            // shuffle draw on _rnd has already been made.
            foreach (var questionItem in questionDisplay)
            {
                // Next(0, 2) yields only 0 or 1, so TypeOfQuestion is always one of two values; 0
                // asks for the song.
                int typeQuest = _rnd.Next(0, 2);
                // With songOnly every question gets type 0, even though a draw is still consumed;
                // otherwise the draw decides. With the constructor's data and isArtist false,
                // every type comes out 0.
                questionItem.TypeOfQuestion = songOnly ? (byte)0 : (byte)typeQuest;
            }
            return questionDisplay;
        }

        /// <summary>
        /// Takes lines out of the pool at random and returns them in draw order. songIndexes
        /// records the index used at each draw, which is a position in the list as it stood at that
        /// moment, not in the original pool. In a pool [A, B, C, D], draws of 1 and then 1 pick B
        /// and then C, and songIndexes holds 1, 1.
        /// </summary>
        private List<Textline> SelectQuestions(out List<int> songIndexes)
        {
            songIndexes = new List<int>();
            List<Textline> listSelect = new List<Textline>();
            // No copy is made: lstAnalyse is the TotalQuestion list itself, so each RemoveAt
            // shrinks the class's pool and no line can be picked twice.
            List<Textline> lstAnalyse = TotalQuestion;
            int nbQuestion;
            // Maps the level to a question count: 4 gives 3, 3 gives 20, 2 and 1 give 15, and 0 or
            // any other value gives 10. The pool must hold at least that many lines.
            switch (_gameLevel)
            {
                case 4:
                    nbQuestion = 3;
                    break;
                case 3:
                    nbQuestion = 20;
                    break;
                case 2:
                    nbQuestion = 15;
                    break;
                case 1:
                    nbQuestion = 15;
                    break;
                // Case 0 shares the default, so every level above 4 also gets 10 questions.
                case 0:
                default:
                    nbQuestion = 10;
                    break;
            }
            // A byte counter is wide enough for the largest count, 20.
            for (byte i = 0; i < nbQuestion; i++)
            {
                // Once the pool is empty, the indexing below throws ArgumentOutOfRangeException
                // whatever index is drawn. A pool smaller than nbQuestion therefore fails partway
                // through, after earlier draws have already removed lines from TotalQuestion.
                int index = _rnd.Next(0, lstAnalyse.Count);
                listSelect.Add(lstAnalyse[index]);
                lstAnalyse.RemoveAt(index);
                songIndexes.Add(index);
            }
            return listSelect;
        }

        /// <summary>
        /// Returns three distractors for currentLine. The lines are grouped by song when isArtist
        /// is true and by artist otherwise. currentLine's group is dropped first, and after each
        /// pick the picked line's group is dropped too, so the answer and the three distractors
        /// come from four different groups. Example by song: with lines from songs S1 to S4 and the
        /// answer from S1, one pick each comes from S2, S3 and S4, in random order.
        /// </summary>
        private List<Textline> OtherQuestions(Textline currentLine, bool isArtist)
        {
            var lstTools = new List<Textline>();
            // The copy lets the removals below touch only lstTools, never TotalQuestion. Because
            // SelectQuestions has already taken the selected lines out, the copy holds no selected
            // line, currentLine included.
            lstTools.AddRange(TotalQuestion);
            if (!isArtist)
            {
                // Uses exact, case-sensitive string equality, so names that differ by case or
                // spacing count as different artists.
                lstTools.RemoveAll(x => x.ArtistName == currentLine.ArtistName);
            }
            else
            {
                // Only the SongName string is compared, so every line carrying that same title is
                // excluded as well.
                var songName = currentLine.SongName;
                lstTools.RemoveAll(x => x.SongName == songName);
            }
            var lstTempQuestion = new List<Textline>();
            // Exactly three picks; each needs at least one line left in lstTools.
            for (byte i = 0; i < 3; i++)
            {
                // The first pick that finds lstTools empty throws ArgumentOutOfRangeException when
                // indexing. For example, if only two other songs remain, the third pick fails.
                int index = _rnd.Next(0, lstTools.Count);
                var questionItem = lstTools[index];
                lstTempQuestion.Add(questionItem);
                // Dropping the picked line's whole group, not just the line itself, keeps the next
                // picks from repeating its artist, or its song when isArtist is true.
                if (!isArtist)
                {
                    lstTools.RemoveAll(x => x.ArtistName == questionItem.ArtistName);
                }
                else
                {
                    var listName = questionItem.SongName;
                    lstTools.RemoveAll(x => x.SongName == listName);
                }
            }
            // Returned in draw order; QuestionDisplay shuffles these together with the answer.
            return lstTempQuestion;
        }

    }
}
