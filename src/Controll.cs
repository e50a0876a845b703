/*
 * Plays a timed, narrated story: on start it queues a long chain of coroutines for subtitles,
 * sounds, sphere spawns, sphere activation and ability unlocks, all scheduled against one shared
 * running total of seconds, timeOfSection. Each coroutine adds its own delay to that total the
 * moment it is started, then waits for the new total, so events fire in the order queued, each the
 * given number of seconds after the previous one. The last queued step arms a choice between two
 * gates. Update polls the gate counters, zeroes the timeline and queues one of two closing
 * sequences. Update also lowers the ending object each frame and dims the scene lights while it
 * passes through a height band.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// The language is read once in Awake and the whole story is queued once in Start; after that only
/// Update and the queued coroutines change state.
/// </summary>
public class Controll : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Copied from Time.time every frame; nothing in this class reads it back.
    /// </summary>
    [SerializeField] private float timeOfGame;
    [HeaderAttribute("Text")]
    [SerializeField] private TextMeshProUGUI textmeshPro;
    //Time for reading speed
    public float timeOfSection;
    /// <summary>
    /// Strzel and Przepraszam are the two gate label objects; ShowTextGate flips the child Light
    /// and Canvas of both together, so they are always on or off as a pair.
    /// </summary>
    [SerializeField] private GameObject Strzel;
    /// <summary>
    /// StrzelText and PrzepraszamText are overwritten with English words in Start only when english
    /// is set; otherwise they keep the text they already hold.
    /// </summary>
    public TextMeshProUGUI StrzelText;
    public TextMeshProUGUI PrzepraszamText;
    [SerializeField] private GameObject Przepraszam;
    //Delay of spawning
    float delayOfFading = 0.5f;
    /// <summary>
    /// prefab is cloned under parent by SpawnParents, SpawnRight and SpawnLeft; each clone must
    /// carry a Floating component, a Renderer and a child Light, because the spawn code fetches and
    /// uses them directly.
    /// </summary>
    [HeaderAttribute("Spawn Object")]
    [SerializeField] private GameObject prefab;
    /// <summary>
    /// Holds only the Floating of the most recent clone; every spawn overwrites it.
    /// </summary>
    private Floating scriptInPrefab;
    /// <summary>
    /// New clones are added as the last child of parent, so ChangeVisibility, which counts back
    /// from the last child, reaches the newest spheres first.
    /// </summary>
    [SerializeField] private Transform parent;
    //List to save spawned objects
    public List<Vector2> placementOfObject;
    //List of spawned objects
    [SerializeField]
    private List<GameObject> spawnedObjects;
    //Iterator for placement of every Object
    public int iteratorOfPlacement;
    //Flag for checking Spawn position
    private bool tableFlag;
    //Variables to keep wall in table
    int xtable;
    /// <summary>
    /// Check writes xtable and yztable and SpawnRight or SpawnLeft reads them straight afterwards,
    /// so the chosen grid cell travels through these fields and Check must run immediately before
    /// each Instantiate.
    /// </summary>
    int yztable;
    //Ending
    [HeaderAttribute("Ending")]
    [SerializeField] private GameObject ending;
    /// <summary>
    /// Recomputed by Update only while the ending object is inside the band between maxDown and
    /// upOfMaxDown; outside that band it keeps its last value.
    /// </summary>
    [SerializeField] float scale;
    /// <summary>
    /// Height lost per second. With the defaults, crossing the band from 35 down to 27 takes (35 -
    /// 27) / 2 = 4 seconds.
    /// </summary>
    [SerializeField] float goingDown = 2;
    /// <summary>
    /// The ending object stops sinking once its y is no longer above this floor, and the lights
    /// reach zero here.
    /// </summary>
    [SerializeField] float maxDown = 27;
    /// <summary>
    /// Top of the dimming band; above it the object still sinks but the lights are not touched.
    /// </summary>
    [SerializeField] float upOfMaxDown = 35;
    /// <summary>
    /// Its intensity is set equal to scale, so it fades together with the ambient intensity.
    /// </summary>
    [SerializeField] Light lightOfScene;
    [HeaderAttribute("EQ")]
    [SerializeField] private PlayerMovement player;
    /// <summary>
    /// Raised by one on each Eq call and copied to player.EqActivated; each language version calls
    /// Eq five times during the story.
    /// </summary>
    [SerializeField] private int eqActivation;
    [HeaderAttribute("Ending Scene")]
    [SerializeField] private Gate goodGoals;
    [SerializeField] private Gate badGoals;
    /// <summary>
    /// Teleported and lit when the choice is armed; its child Light is switched off again when the
    /// 'P' ending starts.
    /// </summary>
    [SerializeField] private GameObject ball;
    //Flag for activation of ending proccess
    public bool isEnding;
    /// <summary>
    /// Set to 'S' or 'P' and consumed in the same Update call, then set to ' '; its default
    /// character value matches neither branch, so nothing fires before a goal.
    /// </summary>
    [SerializeField]
    //Char to spot which gate detected goal
    private char whichEnding;
    /// <summary>
    /// Set once either ending has been queued; from then on ChangeVisibility stops skipping
    /// trailing children whose fadeFlag is false.
    /// </summary>
    bool endingStarted;
    //Language flag
    private bool english;
    #endregion

    #region Language

    #region Polish
    /// <summary>
    /// Every call here is queued in the same frame, and each time argument is the pause after the
    /// previous event, not a display duration. Traced: lines at 3 s, 5 s, 7 s and 10 s,
    /// SpawnParents also at 10 s, the jump line at 15 s, the first Eq at 16 s and the next line at
    /// 24 s. A subtitle stays until the next ShowText overwrites it, and empty strings clear it,
    /// acting as pauses.
    /// </summary>
    void PolishVersion()
    {
        #region Part 1 - Childhood

        //-----------Pierwsza Scena Wprowadzenie zacząc wszystko------------

        StartCoroutine(ShowText(3f, "Zaczęło się niewinnie."));

        StartCoroutine(ShowText(2f, "Od małego interesowała Cię piłka."));

        StartCoroutine(ShowText(2f, "Już jako 5 latek zacząłeś biegać z nią tam i z powrotem."));

        StartCoroutine(ShowText(3f, "Na początku niewiele potrafiłeś zdziałać, ale rodzice zawsze Cię motywowali. "));
        // A zero delay fires this together with the line just above it.
        StartCoroutine(SpawnParents(0f, delayOfFading));

        StartCoroutine(ShowText(5f, "Z czasem nauczyłeś się *skakać* [spacja].", "*skakać* [spacja]"));

        StartCoroutine(Eq(1f));

        StartCoroutine(ShowText(8f, "Umiejętność ta nie przydała Ci się zbytnio, poza fioletowymi kolanami i siniakami na łokciach."));

        StartCoroutine(ShowText(5f, "Zawsze jednak parłeś do przodu, a przez częste gry w berka z kolegami na przerwach polepszyła się twoja *szybkość* [lewy shift].", "*szybkość* [lewy shift]"));
        // Spawn with a zero delay starts alongside the preceding line; its six spheres (3 pairs)
        // appear over the next 3 seconds without holding up later lines.
        StartCoroutine(Spawn(0f, 3, delayOfFading));

        StartCoroutine(Eq(1f));

        StartCoroutine(ShowText(8f, "Mimo tego, że prędkością byłeś w stanie każdego zostawić z tyłu, to zawsze i tak otaczali cię przyjaciele."));

        StartCoroutine(ShowText(5f, "Tak też mijały Ci kolejne lata w podstawówce."));

        //--------Przejście z podstawówki do klubu [tworzenie kolejnej dziesiątki piłek]----------

        StartCoroutine(ShowText(4f, ""));//Przerwa

        StartCoroutine(ShowText(3f, "Twoja pasja do piłki nie przygasała."));
        StartCoroutine(Spawn(0f, 3, delayOfFading));
        // The highlighted part includes the trailing period, so the period is coloured too.
        StartCoroutine(ShowText(2f, "W parze ze wzrostem, rosła też siła i technika twoich *kopnięć*[LPM].", "*kopnięć*[LPM]."));

        StartCoroutine(Eq(1f));

        StartCoroutine(ShowText(8f, "Po lekcjach nie dawałeś spokoju płotom sąsiadów ani murom własnego domu, obijając je twoją już i tak obtartą piłką."));

        StartCoroutine(ShowText(5f, "Rodzice, prawdopodobnie w obawie o wybite okna, postanowili zapisać Cię do pobliskiego klubu piłkarskiego."));

        // PlaySound also advances the shared clock, so its 5 seconds postpone every later line as
        // well.
        StartCoroutine(PlaySound(5f, "KidsFootballBackground", "BKG", 1f));

        StartCoroutine(ShowText(4.5f, "Nieograniczany przez ogródki sąsiadów czy pobliskie drogi mogłeś bardziej *poszaleć z piłką*[PPM].", "*poszaleć z piłką*[PPM]."));

        StartCoroutine(Eq(1f));

        StartCoroutine(ShowText(4f, "Pierwsze mecze zaczęły przeradzać się w pierwsze bramki,"));
        StartCoroutine(Spawn(0f, 4, delayOfFading));

        StartCoroutine(ShowText(2.5f, "pierwsze bramki w pierwsze halówki,"));

        StartCoroutine(ShowText(2f, "a pierwsze halówki w wygrywane turnieje."));

        StartCoroutine(ShowText(2f, "Nigdy nie zapomnisz uczucia jakie czułeś widząc swoich bliskich, z zachwytem oglądających Cię na murawie."));
        StartCoroutine(Spawn(0f, 4, delayOfFading));

        //--------------koniec dzieciństowa--------------
        StartCoroutine(ShowText(5f, ""));

        #endregion Childhood
        #region Part 2 - Future Pro

        //----------Przygotowanie do przejścia na wyższy szczebel------------

        StartCoroutine(ShowText(3f, "I tak Ci mijały lata."));

        StartCoroutine(ShowText(2f, "Zanim się obejrzałeś, byłeś już w klasie maturalnej. "));

        StartCoroutine(ShowText(3f, "Bądź co bądź nie przejmowałeś się nią zbytnio, nie była Ci ona potrzebna. "));

        StartCoroutine(PlaySound(5f, "Night", "BKG", 0.6f));
        // The seven ChangeVisibility calls in this part ask for 6+5+5+3+5+4+2 = 30 children, the
        // same as the 2 parents plus the 28 spheres spawned in the first part.
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 6));

        StartCoroutine(ShowText(3.5f, "Najważniejsze, dla Ciebie było szlifowanie swoich umiejętności piłkarskich. "));

        StartCoroutine(ShowText(3f, "Oczywiście nie w klubie w którym zaczynałeś,"));

        StartCoroutine(ShowText(2f, "go już dawno opuściłeś, gdy okazałeś się na niego zbyt dobry."));

        StartCoroutine(ShowText(4f, "Teraz trenujesz w lepszym, ambitniejszym miejscu."));

        StartCoroutine(ShowText(2.5f, ""));

        StartCoroutine(ShowText(2f, "Twoja miłość do okrągłego przyjaciela spowodowała również rzadsze wizyty na lekcjach."));
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 5));

        StartCoroutine(ShowText(3.5f, "Gdy inni uczyli się o fotosyntezie, ty ćwiczyłeś, będąc tym samym 10 kroków przed nimi."));

        StartCoroutine(ShowText(4f, "W samym klubie byłeś zresztą najlepszym graczem i nie jedno zwycięstwo było zawdzięczone właśnie dzięki Tobie."));

        StartCoroutine(ShowText(5f, "Nowo nabyte umiejętności pozwoliły Ci *gasić piłkę*[scrollowanie scrollem].", "*gasić piłkę*[scrollowanie scrollem]."));

        StartCoroutine(Eq(1f));
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 5));
        //------Przejście od brania udziału w zawodach do obsesji z piłką na co dzień-------
        StartCoroutine(ShowText(4f, ""));

        StartCoroutine(ShowText(2.5f, "Z czasem, kopanie piłki zmieniło się w coś więcej niż tylko hobby."));
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 3));

        StartCoroutine(ShowText(3f, "Ten zwykły obiekt stał się praktycznie częścią Ciebie."));

        StartCoroutine(ShowText(3f, ""));

        StartCoroutine(ShowText(0.8f, "Ekscytacja jaką czułeś przy każdej bramce nie mogła zastąpić żadnych spotkań czy nawet studniówki."));

        StartCoroutine(ChangeVisibility(0f, delayOfFading, 5));

        StartCoroutine(ShowText(4f, "Nieugięty dążyłeś, więc do przodu."));

        StartCoroutine(ShowText(2f, "Kolejne gry, kolejne mecze, kolejne kluby, kolejne wygrane."));

        StartCoroutine(ShowText(4f, "Byłeś szczęśliwy, bo przed oczami miałeś zawsze to co kochałeś najbardziej."));

        StartCoroutine(ShowText(3.5f, "Piłkę."));

        //----------Zenit zwieńczenie wygranych i zwycięstw------------

        StartCoroutine(ShowText(1.5f, ""));

        StartCoroutine(ShowText(1.5f, "Lata praktyk pozwoliły Ci brać udział nawet w mistrzostwach."));

        StartCoroutine(PlaySound(5f, "FootballMatchBackground", "BKG", 0.6f));

        StartCoroutine(ShowText(2.5f, "Grałeś z każdym z najwybitniejszych piłkarzy, gdy w końcu coś zrozumiałeś."));

        StartCoroutine(ShowText(3f, ""));

        StartCoroutine(ShowText(2f, "Byłeś najlepszy."));
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 4));

        StartCoroutine(ShowText(1.5f, "Osiągnąłeś szczyt."));

        StartCoroutine(ShowText(1.5f, "Ty i piłka byliście najlepszym duetem jaki ten świat widział."));

        //-----------Moment za chwilę wszystko zacznie się walić------------

        StartCoroutine(ShowText(3f, "Kolejne mistrzostwa,"));

        StartCoroutine(ShowText(1f, "kolejne wygrane,"));

        StartCoroutine(ShowText(1f, "aż w końcu nastąpił dzień dzisiejszy."));
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 2));

        StartCoroutine(ShowText(4f, ""));
        #endregion Future Pro
        #region Part 3 - Ending
        //---------------Ostatni mecz-----------
        StartCoroutine(ShowText(3f, "Mecz finałowy."));

        StartCoroutine(ShowText(2f, "Będąc na boisku widzisz jak zawsze zapełnione stadiony."));

        // The empty highlight string leaves the line uncoloured, and "italic" sets the whole
        // subtitle in italics.
        StartCoroutine(ShowText(4f, "Czujesz jednak, że są puste.", "", "italic"));

        StartCoroutine(ShowText(3f, "Podajesz piłkę do kolegi z zespołu."));

        StartCoroutine(ShowText(3f, "Kolegi?", "", "italic"));

        StartCoroutine(ShowText(2f, "Strzelasz kolejna bramkę dla swojej reprezentacji."));

        StartCoroutine(ShowText(3f, "Chociaż nie czujesz, żeby coś Cię z nią łączyło.", "", "italic"));

        StartCoroutine(ShowText(4f, ""));

        //------------Ostanie sekundy zewnętrzny spokój a wewnętrzna niepewność-----
        StartCoroutine(ShowText(2f, "Dobiega ostatnia minuta meczu, atmosfera wysoce napięta."));

        StartCoroutine(PlaySound(5f, "HeartBeat", "BKG", 0.6f));

        StartCoroutine(ShowText(3f, "2:2."));

        StartCoroutine(ShowText(2f, "Piłka po odebraniu magicznie wędruje od obrońcy, po skrzydłowego, aż ostatecznie wprost do Ciebie."));

        // Plays at once with the previous line and sets the shared SFX source volume to 0.1;
        // nothing in this class raises it again, so later PlaySFX calls here use the same source
        // volume.
        StartCoroutine(PlaySound(0f, "Ending", "SFX", 0.1f));

        StartCoroutine(ShowText(6f, "Sam na sam."));

        StartCoroutine(ShowText(2f, "Ty i bramkarz w polu karnym."));

        StartCoroutine(ShowText(3f, "Od tego zagrania zależeć będą losy mistrzostw."));

        StartCoroutine(ShowText(3f, "Ale może też twoje."));

        StartCoroutine(ShowText(2f, ""));
        #endregion Ending
        // Two seconds after the last line the gate lights and labels flip, and one second later
        // the ball appears and goal detection is armed.
        StartCoroutine(ShowTextGate(2f));

        // This must stay last: once it sets isEnding, Update zeroes timeOfSection every frame, so
        // the ending sequences are timed from zero.
        StartCoroutine(ShowBallAndResetScore(1f));
    }
    /// <summary>
    /// Queued from Update after timeOfSection was zeroed, so lines fire at 1, 3.5, 6, 8 seconds and
    /// so on, with the last at 55.5 s. This variant queues no CloseGame itself; Update adds
    /// CloseGame(4) afterwards, which quits at 59.5 s.
    /// </summary>
    private void EndingP_Polish()
    {
        //---------------Negatywne zakończenie idąc po trupach do celu-----------------

        //---------------Samotność-----------------

        StartCoroutine(ShowText(1f, "Nie wiesz ile lat minęło od kiedy widziałeś się z rodziną."));

        StartCoroutine(ShowText(2.5f, "Jeszcze dłużej nie spotkałeś się z nikim spoza klubu."));

        StartCoroutine(ShowText(2.5f, "Ze swoimi dawnymi przyjaciółmi."));

        StartCoroutine(ShowText(2f, "Trybuny, mimo iż pełne są dla Ciebie jak atrapa."));

        StartCoroutine(ShowText(2.5f, "Mdłe i bezosobowe."));

        StartCoroutine(ShowText(2.5f, "Iluzją tego co osiągnąłeś tracąc coś bardzo ważnego."));

        StartCoroutine(ShowText(2.5f, "Czujesz, że nawet jeden z Twoich bliskich mógłby je całe wypełnić."));

        StartCoroutine(ShowText(3f, ""));
        //-----------------Opowiedzenie sobei tak naprawdę o wszystkim-------------------

        StartCoroutine(ShowText(1f, "Jak nigdy dotąd czujesz na sobie presję kamer i miliona ludzi."));

        StartCoroutine(ShowText(3f, "Robisz coś głupiego, ale coś co powinieneś już dawno zrobić."));

        StartCoroutine(ShowText(3f, "Zatrzymujesz się."));

        StartCoroutine(ShowText(2f, "Patrząc w kamerę, mówisz „Przepraszam”."));

        StartCoroutine(ShowText(2f, "„Przepraszam”.", "„Przepraszam”", "italic"));

        StartCoroutine(ShowText(2f, "Piłka toczy się coraz dalej od Ciebie, przesyłając Ci ostatnie pożegnanie."));
        // With ile 0 every child of parent is activated, one every 0.5 s, starting at 31.5 s;
        // endingStarted is already true by then, so no children are skipped.
        StartCoroutine(ChangeVisibility(0f, 0.5f, 0));

        StartCoroutine(ShowText(3f, "W tych milionach ludzi oglądających mecz są najbliżsi którzy jako jedyni rozumieją ten przekaz."));

        StartCoroutine(ShowText(4.5f, "Droga na szczyt nie była drogą łatwą, ale to też dzięki nim wspiąłeś się tak wysoko."));

        StartCoroutine(ShowText(4.5f, "Gdy byłeś na szczycie mając wszystko - tak naprawdę zostałeś sam."));

        StartCoroutine(ShowText(2.5f, "Zrozumienie tego zajęło Ci całe życie."));

        //------------Pan Bóg również terz szuka drogi do naprawy--------------
        StartCoroutine(ShowText(2.5f, "Ale może jeszcze nie jest za późno."));

        StartCoroutine(ShowText(2f, "Jeżeli nawet ziemia się pomyliła tworząc człowieka,"));

        StartCoroutine(ShowText(3f, "to może nawet Ty"));

        StartCoroutine(ShowText(2f, "zasługujesz na drugą szansę?"));
    }
    /// <summary>
    /// Lines fire at 1, 4, 7, 10, 12, 15, 18, 19, 21 and 22 seconds after the goal. Neither this
    /// path nor Update queues CloseGame, so the game keeps running after the last line.
    /// </summary>
    private void EndingS_Polish()
    {
        StartCoroutine(ShowText(1f, "Nie ważne jak ciemno, ona zawsze będzie oświecać Ci drogę."));

        StartCoroutine(ShowText(3f, "Twój okrągły towarzysz którego sam urzeźbiłeś nigdy Cię nie opuścił."));

        StartCoroutine(ShowText(3f, "Może też dlatego, że Ty nie pozwoliłeś mu odejść."));

        StartCoroutine(ShowText(3f, "Piłka nie jest dla Ciebie tylko obiektem."));

        StartCoroutine(ShowText(2f, "To przelana manifestacja twojej pasji i nieskończonych ambicji."));

        StartCoroutine(ShowText(3f, "To puchar krzyczący do całego świata „Jestem najlepszy”."));

        StartCoroutine(ShowText(3f, "Piłka"));

        StartCoroutine(ShowText(1f, "To część Ciebie."));

        StartCoroutine(ShowText(2f, "Piłka"));

        StartCoroutine(ShowText(1f, "Piłka to Ty"));
    }
    #endregion Polish

    #region English
    /// <summary>
    /// Uses exactly the same delays as PolishVersion, so both languages keep the same timing for
    /// spawns, sounds, unlocks and the final gate setup.
    /// </summary>
    private void EnglishVersion()
    {
        #region Part 1 - Childhood
        StartCoroutine(ShowText(3f, "It all started innocently."));

        StartCoroutine(ShowText(2f, "From a young age, you were interested in football."));

        StartCoroutine(ShowText(2f, "Even as a 5-year-old, you started running back and forth with it."));

        StartCoroutine(ShowText(3f, "At first, you couldn’t do much, but your parents always motivated you."));
        StartCoroutine(SpawnParents(0f, delayOfFading));

        // Traced through ShowText: the subtitle becomes "<color=white>Over time, you learned to
        // <color=yellow>*jump* [space]</color>.</color>".
        StartCoroutine(ShowText(5f, "Over time, you learned to *jump* [space].", "*jump* [space]"));

        StartCoroutine(Eq(1f));
        StartCoroutine(ShowText(8f, "This skill didn’t help you much, aside from purple knees and bruised elbows."));

        StartCoroutine(ShowText(5f, "However, you always pushed forward, and playing tag " +
                              "with friends during breaks improved your *speed* [left shift].", "*speed* [left shift]"));
        StartCoroutine(Spawn(0f, 3, delayOfFading));
        StartCoroutine(Eq(1f));
        StartCoroutine(ShowText(8f, "Even though you could leave everyone behind with your speed, you were always surrounded by friends."));

        StartCoroutine(ShowText(5f, "Thus, your years in elementary school passed by."));

        StartCoroutine(ShowText(4f, ""));//Przerwa

        StartCoroutine(ShowText(3f, "Your passion for football never faded."));
        StartCoroutine(Spawn(0f, 3, delayOfFading));
        // The highlight string ends with the period, so the period is coloured yellow too.
        StartCoroutine(ShowText(2f, "As you grew, so did the power and technique of your *kicks* [LPM].", "*kicks* [LPM]."));

        StartCoroutine(Eq(1f));
        StartCoroutine(ShowText(8f, "After school, you didn’t leave the neighbors’ fences or the walls of your own home alone, hitting them with your already scuffed ball."));

        StartCoroutine(ShowText(5f, "Your parents, probably fearing broken windows, decided to enroll you in a local football club."));

        StartCoroutine(PlaySound(5f, "KidsFootballBackground", "BKG", 1f));

        StartCoroutine(ShowText(4.5f, "Unrestricted by neighbors’ gardens or nearby roads, you could *have more fun with the ball* [PPM].", "*have more fun with the ball* [PPM]."));

        StartCoroutine(Eq(1f));
        StartCoroutine(ShowText(4f, "The first matches turned into the first goals,"));
        StartCoroutine(Spawn(0f, 4, delayOfFading));
        StartCoroutine(ShowText(2.5f, "the first goals into the first indoor games,"));

        StartCoroutine(ShowText(2f, "and the first indoor games into winning tournaments."));

        StartCoroutine(ShowText(2f, "You will never forget the feeling you had seeing your loved ones, admiring you on the pitch."));
        StartCoroutine(Spawn(0f, 4, delayOfFading));
        StartCoroutine(ShowText(5f, ""));
        #endregion Childhood
        #region Part 2 - Future Pro
        StartCoroutine(ShowText(3f, "And thus, the years passed you by."));

        StartCoroutine(ShowText(2f, "Before you knew it, you were already in your final year of school."));

        StartCoroutine(ShowText(3f, "Nevertheless, you didn’t care much about it; you didn’t need it."));

        StartCoroutine(PlaySound(5f, "Night", "BKG", 0.6f));
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 6));

        StartCoroutine(ShowText(3.5f, "The most important thing for you was honing your football skills."));

        StartCoroutine(ShowText(3f, "Of course, not in the club where you started,"));

        StartCoroutine(ShowText(2f, "you had long left it when you proved to be too good for it."));

        StartCoroutine(ShowText(4f, "Now you train in a better, more ambitious place."));

        StartCoroutine(ShowText(2.5f, ""));

        StartCoroutine(ShowText(2f, "Your love for your round friend also led to fewer visits to classes."));
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 5));

        StartCoroutine(ShowText(3.5f, "While others learned about photosynthesis, you practiced, being 10 steps ahead of them."));

        StartCoroutine(ShowText(4f, "In the club, you were the best player, and many victories were thanks to you."));

        StartCoroutine(ShowText(5f, "The skills you acquired allowed you to *put out the ball* [scrolling with the scroll].", "*put out the ball* [scrolling with the scroll]."));

        StartCoroutine(Eq(1f));
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 5));

        StartCoroutine(ShowText(4f, ""));

        StartCoroutine(ShowText(2.5f, "Over time, kicking the ball became more than just a hobby."));
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 3));

        StartCoroutine(ShowText(3f, "This ordinary object became practically part of you."));

        StartCoroutine(ShowText(3f, ""));

        StartCoroutine(ShowText(0.8f, "The excitement you felt with every goal could not be replaced by any meetings or even prom."));
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 5));

        StartCoroutine(ShowText(4f, "Unyielding, you moved forward."));

        StartCoroutine(ShowText(2f, "More games, more matches, more clubs, more victories."));

        StartCoroutine(ShowText(4f, "You were happy because you always had before your eyes what you loved most."));

        StartCoroutine(ShowText(3.5f, "The ball."));

        StartCoroutine(ShowText(1.5f, ""));

        StartCoroutine(ShowText(1.5f, "Years of practice allowed you to participate even in championships."));

        StartCoroutine(PlaySound(5f, "FootballMatchBackground", "BKG", 0.6f));

        StartCoroutine(ShowText(2.5f, "You played with all the greatest players when you finally understood something."));

        StartCoroutine(ShowText(3f, ""));

        StartCoroutine(ShowText(2f, "You were the best."));
        StartCoroutine(ChangeVisibility(0f, delayOfFading, 4));

        StartCoroutine(ShowText(1.5f, "You reached the top."));

        StartCoroutine(ShowText(1.5f, "You and the ball were the best duo this world has ever seen."));

        StartCoroutine(ShowText(3f, "More championships,"));

        StartCoroutine(ShowText(1f, "more victories,"));

        StartCoroutine(ShowText(1f, "until finally, today came."));

        StartCoroutine(ChangeVisibility(0f, delayOfFading, 2));

        StartCoroutine(ShowText(4f, ""));

        #endregion Future Pro
        #region Part 3 - Ending
        StartCoroutine(ShowText(3f, "The final match."));

        StartCoroutine(ShowText(2f, "Being on the field, you see the always packed stadiums."));

        StartCoroutine(ShowText(4f, "Yet, you feel that they are empty.", "", "italic"));

        StartCoroutine(ShowText(3f, "You pass the ball to a teammate."));

        StartCoroutine(ShowText(3f, "A teammate?", "", "italic"));

        StartCoroutine(ShowText(2f, "You score another goal for your team."));

        StartCoroutine(ShowText(3f, "Although you don’t feel any connection with it.", "", "italic"));

        StartCoroutine(ShowText(4f, ""));


        StartCoroutine(ShowText(2f, "The last minute of the match is approaching, the atmosphere is highly tense."));

        StartCoroutine(PlaySound(5f, "HeartBeat", "BKG", 0.6f));

        StartCoroutine(ShowText(3f, "2:2."));

        StartCoroutine(ShowText(2f, "The ball magically moves from the defender, to the winger, until finally to you."));

        StartCoroutine(PlaySound(0f, "Ending", "SFX", 0.1f));

        StartCoroutine(ShowText(6f, "One-on-one."));

        StartCoroutine(ShowText(2f, "You and the goalkeeper in the penalty area."));

        StartCoroutine(ShowText(3f, "The fate of the championship depends on this play."));

        StartCoroutine(ShowText(3f, "But maybe yours too."));

        StartCoroutine(ShowText(2f, ""));
        #endregion Ending

        StartCoroutine(ShowTextGate(2f));

        StartCoroutine(ShowBallAndResetScore(1f));
    }
    /// <summary>
    /// Same timings as EndingP_Polish up to the last line at 55.5 s, then its own CloseGame(3)
    /// quits at 58.5 s. Update still queues CloseGame(4) after this, scheduled for 62.5 s.
    /// </summary>
    private void EndingP_English()
    {
        //---------------Negatywne zakończenie idąc po trupach do celu-----------------

        //---------------Samotność-----------------

        StartCoroutine(ShowText(1f, "You don't know how many years have passed since you last saw your family."));

        StartCoroutine(ShowText(2.5f, "It's been even longer since you've met anyone outside the club."));

        StartCoroutine(ShowText(2.5f, "Your old friends."));

        StartCoroutine(ShowText(2f, "The stands, although full, feel like a facade to you."));

        StartCoroutine(ShowText(2.5f, "Dull and impersonal."));

        StartCoroutine(ShowText(2.5f, "An illusion of what you've achieved while losing something very important."));

        StartCoroutine(ShowText(2.5f, "You feel that even one of your loved ones could fill them all."));

        StartCoroutine(ShowText(3f, ""));
        //-----------------Opowiedzenie sobei tak naprawdę o wszystkim-------------------

        StartCoroutine(ShowText(1f, "Like never before, you feel the pressure of the cameras and a million people."));

        StartCoroutine(ShowText(3f, "You do something foolish, but something you should have done a long time ago."));

        StartCoroutine(ShowText(3f, "You stop."));

        StartCoroutine(ShowText(2f, "Looking into the camera, you say, 'I'm sorry.'"));

        StartCoroutine(ShowText(2f, "'I'm sorry.'", "'I'm sorry.'", "italic"));

        StartCoroutine(ShowText(2f, "The ball rolls further away from you, sending you a final farewell."));
        // Fires at 31.5 s, like the Polish ending, and releases every child of parent one by one.
        StartCoroutine(ChangeVisibility(0f, 0.5f, 0));

        StartCoroutine(ShowText(3f, "Among the millions of people watching the match, there are those closest to you who alone understand this message."));

        StartCoroutine(ShowText(4.5f, "The road to the top was not an easy one, but it was thanks to them that you climbed so high."));

        StartCoroutine(ShowText(4.5f, "When you were at the top with everything - in reality, you were left alone."));

        StartCoroutine(ShowText(2.5f, "Understanding this took you a lifetime."));

        //------------Pan Bóg również terz szuka drogi do naprawy--------------
        StartCoroutine(ShowText(2.5f, "But maybe it’s not too late yet."));

        StartCoroutine(ShowText(2f, "If even the earth made a mistake in creating man,"));

        StartCoroutine(ShowText(3f, "then maybe even you"));

        StartCoroutine(ShowText(2f, "deserve a second chance?"));

        //Finish

        StartCoroutine(CloseGame(3));
    }
    /// <summary>
    /// Same schedule as EndingS_Polish, from 1 s to 22 s, with no call to close the game.
    /// </summary>
    private void EndingS_English()
    {
        StartCoroutine(ShowText(1f, "No matter how dark it gets, it will always light your way."));

        StartCoroutine(ShowText(3f, "Your round companion, which you sculpted yourself, has never left you."));

        StartCoroutine(ShowText(3f, "Perhaps because you never allowed it to leave."));

        StartCoroutine(ShowText(3f, "The ball is not just an object to you."));

        StartCoroutine(ShowText(2f, "It’s a poured manifestation of your passion and endless ambitions."));

        StartCoroutine(ShowText(3f, "It’s the trophy screaming to the whole world, 'I am the best.'"));

        StartCoroutine(ShowText(3f, "The ball."));

        StartCoroutine(ShowText(1f, "It’s a part of you."));

        StartCoroutine(ShowText(2f, "The ball."));

        StartCoroutine(ShowText(1f, "The ball is You."));

    }
    #endregion English

    private void Awake()
    {
        // Read in Awake so the flag is in place before Start picks the labels and the story
        // version.
        english = Language.english;
    }
    #endregion

    //------------------------------------------------------------------------------

    void Start()
    {
        // Only the English labels are set in code; the Polish ones come from the scene.
        if (english)
        {
            StrzelText.text = "Shoot";
            PrzepraszamText.text = "Sorry";
        }
        // Nothing in this class shows the cursor again.
        Cursor.visible = false;
        // A fresh list discards any values the public field held, so the only taken grid cells are
        // those SpawnParents and Check add later.
        placementOfObject = new List<Vector2>();
        // Queues the whole story in this one frame; every coroutine reaches its first wait
        // immediately, building the timeline.
        if (english)
            EnglishVersion();
        else
            PolishVersion();
    }

    void Update()
    {
        // Sinks the ending object by goingDown per second until its y is no longer above maxDown;
        // it can step slightly below the floor on the last frame.
        if (ending.gameObject.transform.position.y > maxDown)
        {
            ending.gameObject.transform.position = new Vector3(ending.gameObject.transform.position.x, ending.gameObject.transform.position.y - goingDown * Time.deltaTime, ending.gameObject.transform.position.z);
        }
        if (ending.gameObject.transform.position.y > maxDown && ending.gameObject.transform.position.y < upOfMaxDown)
        {
            // Linear fade from 1 at the top of the band to 0 at the floor. With the defaults, y =
            // 31 gives (31 - 27) / (35 - 27) = 0.5 for both ambient and light intensity.
            scale = (ending.gameObject.transform.position.y - maxDown) / (upOfMaxDown - maxDown);
            RenderSettings.ambientIntensity = scale;
            lightOfScene.intensity = scale;
        }
        timeOfGame = Time.time;

        //Detection of scoring for ending
        if (isEnding)
        {
            // Keeps the timeline at zero every frame while waiting, so the ending coroutines
            // queued below count from the goal frame.
            timeOfSection = 0;
            if (goodGoals.goals > 0)
            {
                // A zero delay still waits at least one frame before the text appears.
                if(!english)
                    StartCoroutine(ShowText(0f, "*Strzał*"));
                else
                    StartCoroutine(ShowText(0f, "*Shoot*"));

                // Clearing isEnding stops the polling after this frame, so the ending is chosen
                // only once.
                whichEnding = 'S';
                isEnding = false;
            }
            // The two checks are independent: if both counters are positive in the same frame,
            // both texts are queued and 'P' wins because it is assigned second.
            if (badGoals.goals > 0)
            {
                if (!english)
                    StartCoroutine(ShowText(0f, "*Przepraszam*"));
                else
                    StartCoroutine(ShowText(0f, "*I'm sorry*"));
                whichEnding = 'P';

                isEnding = false;
            }
            // Runs every frame while detection is armed, including the frame a goal is found.
            MuteMusic();
        }
        //Starting ending based on of detection
        if (whichEnding == 'S')
        {
            // Flips the gate lights and labels back; the zero delay still defers the flip to a
            // later frame.
            StartCoroutine(ShowTextGate(0f));
            if (english)
                EndingS_English();
            else
                EndingS_Polish();

            // Resetting here stops the ending from being queued again on the next frame.
            whichEnding = ' ';
            endingStarted = true;
        }
        if (whichEnding == 'P')
        {
            StartCoroutine(ShowTextGate(0f));
            // The ball's light goes off at once, before any ending text appears.
            ball.GetComponentInChildren<Light>().enabled = false;

            if (english)
                EndingP_English();
            else
                EndingP_Polish();

            // Started after the ending lines are queued, so its 4 seconds count from the ending's
            // last step.
            StartCoroutine(CloseGame(4));

            whichEnding = ' ';
            endingStarted = true;
        }
    }
    //EQ activation
    IEnumerator Eq(float time)
    {
        // Adds one second to the shared clock, so each unlock also delays every later event.
        timeOfSection += time;
        yield return new WaitForSeconds(timeOfSection);
        eqActivation++;
        player.EqActivated = eqActivation;
    }
    //SoundManager
    IEnumerator PlaySound(float time, string soundName,
                          string type, float volume = 1f)
    {
        // Like every coroutine here, the delay is added before the first yield, so the caller's
        // next queued event is already placed after this one.
        timeOfSection += time;

        yield return new WaitForSeconds(timeOfSection);

        // SFX plays at the given volume as soon as the wait ends.
        if (type == "SFX")
        {
            SoundManager.Instance.sfxSource.volume = volume;
            SoundManager.Instance.PlaySFX(soundName);
        }
        // BKG only stores the track name and volume on SoundManager; nothing in this method starts
        // playback. Any other type string does nothing after the wait.
        if (type == "BKG")
        {
            SoundManager.Instance.savedVolume = volume;
            SoundManager.Instance.title = soundName;
        }
    }
    //Muting music
    void MuteMusic()
    {
        SoundManager.Instance.Mute();
    }
    //Show text
    IEnumerator ShowText(float time, string line, string yellow = "", string style = "")
    {
        timeOfSection += time;
        yield return new WaitForSeconds(timeOfSection);
        // The same lookup is repeated below, so the text set a few lines later overwrites the
        // plain line written here.
        TextMeshProUGUI subtitles = textmeshPro.GetComponentInChildren<TextMeshProUGUI>();
        FontStyles selectedStyle;

        // Matching ignores case; an empty or unknown style falls back to Normal, which also clears
        // the italics left by an earlier line.
        switch (style.ToLower())
        {
            case "bold": selectedStyle = FontStyles.Bold; break;
            case "italic": selectedStyle = FontStyles.Italic; break;
            case "highlight": selectedStyle = FontStyles.Highlight; break;
            default: selectedStyle = FontStyles.Normal; break;
        }
        subtitles.fontStyle = selectedStyle;
        subtitles.text = line;
        // Replace colours every occurrence of the highlight; if it is not found, the line is only
        // wrapped in white tags.
        if(!string.IsNullOrEmpty(yellow))
        {
            string replaceYellow = "<color=yellow>" + yellow + "</color>";
            string ToSpawn = "<color=white>" + line.Replace(yellow, replaceYellow) + "</color>";

            textmeshPro.GetComponentInChildren<TextMeshProUGUI>().text = ToSpawn;
        }
        else
            textmeshPro.GetComponentInChildren<TextMeshProUGUI>().text = line;
    }
    //Showing text near gates
    IEnumerator ShowTextGate(float time)
    {
        // Each call toggles rather than sets, so the first call in the story and the one at the
        // ending start must stay paired to leave the gates in the intended state.
        timeOfSection += time;
        yield return new WaitForSeconds(timeOfSection);
        //Switch text on Gate
        Strzel.GetComponentInChildren<Light>().enabled = !Strzel.GetComponentInChildren<Light>().enabled;
        Strzel.GetComponentInChildren<Canvas>().enabled = !Strzel.GetComponentInChildren<Canvas>().enabled;
        Przepraszam.GetComponentInChildren<Light>().enabled = !Przepraszam.GetComponentInChildren<Light>().enabled;
        Przepraszam.GetComponentInChildren<Canvas>().enabled = !Przepraszam.GetComponentInChildren<Canvas>().enabled;
        SoundManager.Instance.PlaySFX("Light Switch");
    }
    //Closing game
    IEnumerator CloseGame(float time)
    {
        // Application.Quit has no effect in the Unity editor, so the log line is the only visible
        // sign there.
        timeOfSection += time;
        yield return new WaitForSeconds(timeOfSection);
        Debug.Log("Quit");
        Application.Quit();
    }
    //Spawn two parents from the beginning
    IEnumerator SpawnParents(float time, float betweenSpawnTime)
    {

        // Both parents sit in the right-section grid at xtable 5 and 6 with yztable 2. Traced
        // through SpawnRight's formula: x = -45 + 9*5 = 0 and -45 + 9*6 = 9, y = 5 + 1.35*2 = 7.7,
        // z = 15 + 2*2 = 19.
        timeOfSection += time;
        int i;
        yield return new WaitForSeconds(timeOfSection);
        for (i = 0; i < 2; i++)
        {

            GameObject spawnedMovableObject =
            Instantiate(prefab, new Vector3(-45 + 9 * (5 + i), 7.7f, 19), Quaternion.identity, parent);
            scriptInPrefab = spawnedMovableObject.GetComponent<Floating>();

            // Green material and light tell the two parents apart from the default-coloured
            // spheres.
            spawnedMovableObject.gameObject.GetComponent<Renderer>().material.color = Color.green;
            spawnedMovableObject.GetComponentInChildren<Light>().color = Color.green;
            // UnityEngine.Random.Range with floats returns a value between -1 and 1, inclusive,
            // giving each sphere its own offset.
            scriptInPrefab.delta = Random.Range(-1f, 1f);
            scriptInPrefab.active = true;
            spawnedObjects.Add(spawnedMovableObject);
            // Recording cells (5, 2) and (6, 2) keeps Check from placing another sphere on top of
            // the parents.
            placementOfObject.Add(new Vector2(5 + i, 2));
        }
        // One sound for the pair, played after both are created.
        SoundManager.Instance.PlaySFX("Crystal");
    }
    //Spawn spheres into sections
    IEnumerator Spawn(float time, int amount, float betweenSpawnTime)
    {
        // Only the initial delay advances the shared clock; the spacing waits inside the loop do
        // not, so later story events are not pushed back.
        timeOfSection += time;
        yield return new WaitForSeconds(timeOfSection);
        for (int i = 0; i < amount; i++)
        {
            // Each pass spawns one right sphere, then one left sphere, each after
            // betweenSpawnTime; with amount 4 and 0.5 s that is 8 spheres over 4 seconds.
            yield return new WaitForSeconds(betweenSpawnTime);
            SpawnRight();
            yield return new WaitForSeconds(betweenSpawnTime);
            SpawnLeft();
        }
    }
    //Control of visibility of spheres based on their distance from [0,y,z]
    IEnumerator ChangeVisibility(float time, float betweenSpawnTime, int ile = 0)
    {
        timeOfSection += time;
        yield return new WaitForSeconds(timeOfSection);
        int i = 0;
        int saved = 0;

        // Reads the last child of parent, so parent must already have at least one child when this
        // runs.
        Debug.Log("Uwaga: " + parent.childCount + parent.GetChild(parent.childCount - 1 - saved) + parent.GetChild(parent.childCount - 1 - saved).gameObject.GetComponent<Floating>().fadeFlag.ToString());
        // Before the ending, saved counts the trailing children, from the last backwards, whose
        // fadeFlag is false; those are skipped.
        if (!endingStarted)
            while (parent.GetChild(parent.childCount - 1 - saved).gameObject.GetComponent<Floating>().fadeFlag == false)
                saved++;

        // Asking for more children than remain after the skipped ones only logs a message and
        // activates none.
        if (ile > parent.childCount - saved)
            Debug.Log("Za duzo zmiennej ile niz obiektow");
        else if (ile > 0)
        {
            // Walks ile children backwards. Traced: 30 children, saved 2, ile 6 gives indices 27
            // down to 22, six spheres, one every 0.5 s.
            for (i = parent.childCount - 1 - saved; i >= parent.childCount - ile - saved; i--)
            {
                yield return new WaitForSeconds(betweenSpawnTime);
                parent.GetChild(i).gameObject.GetComponent<Floating>().active = true;
            }
        }
        else
        {
            // With ile 0 every child of parent is activated in order, from first to last, one per
            // wait.
            foreach (Transform child in parent)
            {
                yield return new WaitForSeconds(betweenSpawnTime);
                child.gameObject.GetComponent<Floating>().active = true;
            }
        }
    }
    //After deciding ending set up values for new ending
    IEnumerator ShowBallAndResetScore(float time)
    {
        timeOfSection += time;
        yield return new WaitForSeconds(timeOfSection);
        // Goals counted during free play would otherwise trigger an ending on the first armed
        // frame.
        goodGoals.goals = badGoals.goals = 0;//Reset gates values
        ball.transform.position = new Vector3(0, 10, -25);//Teleport ball
        ball.GetComponentInChildren<Light>().enabled = true;//Light on
        Debug.Log(ball.GetComponentInChildren<AudioSource>().enabled);
        // Toggles the AudioSource on the ball object itself, while the log lines read the first
        // one found in it or its children.
        ball.GetComponent<AudioSource>().enabled = !ball.GetComponent<AudioSource>().enabled;
        Debug.Log(ball.GetComponentInChildren<AudioSource>().enabled);
        // Arms goal polling in Update; from here Update zeroes timeOfSection each frame until a
        // goal is seen.
        isEnding = true;//Looping of ending
    }
    //Spawn right Section
    void SpawnRight()
    {
        // Grid cell to world position. Traced: xtable 3, yztable 4 gives (-45 + 27, 5 + 5.4, 15 +
        // 8) = (-18, 10.4, 23); each higher row also sits further along positive z.
        Check();
        GameObject spawnedMovableObject =
        Instantiate(prefab, new Vector3(-45 + 9 * xtable, 5 + 1.35f * yztable, 15 + 2 * yztable), Quaternion.identity, parent);
        scriptInPrefab = spawnedMovableObject.GetComponent<Floating>();
        scriptInPrefab.delta = Random.Range(-1f, 1f);
        scriptInPrefab.active = true;
        spawnedObjects.Add(spawnedMovableObject);
    }
    //Spawn left Section
    void SpawnLeft()
    {
        // Mirrors SpawnRight on the opposite side: rows climb at the same rate but move further
        // along negative z. yztable 4 gives y 10.6 and z -72.6.
        Check();
        GameObject spawnedMovableObject =
        Instantiate(prefab, new Vector3(-45 + 9 * xtable, 5.2f + 1.35f * yztable, -64.6f - 2 * yztable), Quaternion.identity, parent);
        scriptInPrefab = spawnedMovableObject.GetComponent<Floating>();
        scriptInPrefab.delta = Random.Range(-1f, 1f);
        scriptInPrefab.active = true;
        spawnedObjects.Add(spawnedMovableObject);
    }
    //Random position generator
    void Check()
    {
        // Draws cells until it finds a free one: xtable 1 to 10 and yztable 1 to 7, since the
        // integer Random.Range excludes its upper bound, giving 70 cells. Both sides share one
        // list, so the loop only ends while a free cell exists. The story takes 2 parent cells
        // plus 28 spheres.
        do
        {
            xtable = Random.Range(1, 11);
            yztable = Random.Range(1, 8);
            tableFlag = false;
            foreach (Vector2 colision in placementOfObject)
            {
                if (colision == new Vector2(xtable, yztable))
                {
                    tableFlag = true;
                    break;
                }
            }
        }
        while (tableFlag == true);
        // Marking the cell here keeps the next call, on either side, from reusing it.
        placementOfObject.Add(new Vector2(xtable, yztable));

    }
}
