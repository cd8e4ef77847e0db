/*
 * Looks up fixed Chinese text for rooms of a home and for several divination tables. A room name
 * yields a pair of explanatory passages. Integer line lists are turned into two derived lists.
 * Stem or branch characters select a six-spirit order, an empty-branch pair or named shensha.
 * Every method is static, keeps no state and calls no other member, so the methods can be called
 * in any order. String inputs are matched by exact equality in switch statements, and an unmatched
 * string gives an empty result rather than an exception.
 */
using System.Collections.Generic;

public partial class NativeData {
    /// <summary>
    /// Picks two texts for the room named in bj and returns them as the single entry of a new
    /// dictionary. The general description is the key, and the numbered problems-and-remedies text
    /// is the value. The value text wraps each numbered heading in rich-text color tags and
    /// separates paragraphs with \n breaks, so it renders as intended only where those tags are
    /// interpreted.
    /// </summary>
    public static Dictionary<string, string> getBzfs_Dw_Wt(string bj) {
        // Both texts start empty, so a room name not matched below, including null, still yields a
        // defined pair.
        var bzfsM = string.Empty;
        var dwjjM = string.Empty;
        // Exactly eight room names are recognized. Matching is exact, so a name with extra
        // characters or a variant wording falls through with both texts empty.
        switch (bj) {
            case "大门":
                bzfsM = "不管有没有玄关的设置，大门内的空间都称为内明堂。大门是引气入宅的主要通道，不论旺衰生杀之气，多由大门气口而入，再流动分布于整栋住宅。所以它的吉凶，对一间房屋的风水好坏具有决定性的影响，甚至影响整家人的荣辱旺衰，往往不应此便应彼。大门吉则吉，如凶则必须化解！在风水环境的位置中大门更是主管一家人工作事业所赚进来的钱财之路。";
                dwjjM = "<color=#be764a>（1）鞋子乱摆有晦气</color>\n鞋子或鞋柜一般会放置在大门外或大门内，鞋子需要整齐有条理、干净卫生地放置，鞋子又臭又乱放置就会产生浊气，会导致全家人的收入都会有问题，容易左手收钱右手就把钱给用掉了。\n<color=#be764a>（2）化解方法:</color>\n鞋子要经常洗或晒太阳来除掉浊气，在鞋柜内放置香薰等除臭的物品来抑制浊气产生。同时也可以在鞋柜上放置盆栽植物来吸收浊气，但注意鞋柜不能过大，盆栽植物大小要适合，让大门区域看起来很宽敞。\n<color=#be764a>（3）乱堆杂物挡财路</color>\n大门空间狭窄或堆放杂物，会令空气停留时间无法多一点。因为大门空间是住宅的进财之路，会令家人虽然努力工作赚钱，但是进财的机会过快无法停留，努力了却效果不大。\n<color=#be764a>（4）化解方法：</color>\n一定要把杂物移走让大门空间大一点，可以安置柔和的白色灯光，注意灯光不能过强，令大门空间充满光的正能量，还能使空间有变大的感觉，这样全家人的财运就会更多更持久。";
                break;
            case "阳台":
                bzfsM = "阳台有前阳台和后阳台之分。前阳台是住宅与外界开放的空间，属于既内又外的区域，风水学中象征着私交的人际关系、友情关系。而后阳台必有后门，这就是我们所说的便门，是方便暗自离开或逃离室内的便利通道，象征着逃生和寻求救助，影响主人贵人运势。";
                // The balcony has a description but no tips, so its value stays empty while its
                // key is filled.
                dwjjM = string.Empty;
                break;
            case "书房":
                bzfsM = "书房是读书学习和家中的工作场所，书房中的环境、风水磁场会影响人的学习效率和办公效率，当然也左右使用者的学习运势、考试运势、事业运势，所以，无论是学生还是工作者，都应该重视书房的风水情况。";
                dwjjM = "<color=#be764a>（1）书房环境需整洁</color>\n杂物是让环境混乱的根源，同时也会造成脏乱，造成环境磁场不佳，尤其会腐败的垃圾货杂物，将造成晦气，破坏环境的磁场，更让环境的生活品质不良，如果书房或书桌杂乱一堆，将造成职场工作及考运升迁受阻，而且将常会产生一些繁杂琐碎忙不完的杂物出现。所谓磁场调理，就是采光、通风及整齐清洁干燥、没有湿晦气的标准。\n<color=#be764a>（2）化解方法:</color>\n书房、书桌的风水要调理好，一定要将书房、书桌的环境打理得整齐清洁，该清理、丢弃、收纳的物品整理好，环境磁场自然顺畅，书房、书桌的风水就有好运的基本分，再来布置书房、书桌的风水开运镇。如果在书房放置【沉香皂】自然散发的香气，可以平心静气，思维敏捷，事半功倍。\n<color=#be764a>（3）书桌大小要恰当</color>\n摆设书桌的书房空间与摆设的书桌大小，应该比例得宜，才不会防剋书桌，或书桌剋房。摆设书桌的书房空间大，而书桌过小，称之为房剋书桌，文昌考运职场工作运势，会缺乏机会与竞争力。反之，摆设书桌的书房空间大，而书桌过\n小，称之为房剋书桌，会出现好大喜功、功利主义挂帅，名利熏心，人生醉心针求功名，寄得功名，心灵精神也是空虚不满足，而且会变本加厉盲目地追逐功名。\n<color=#be764a>（4）化解方法：</color>\n应该依据书房的空间摆设大小比例合宜的书桌，创造追求功名与现实生活的节奏才会步调得宜。如果在书房放置【沉香皂】自然散发的香气，可以平心静气，思维敏捷，事半功倍。\n<color=#be764a>（5）办公桌摆设有讲究</color>\n办公桌上不宜摆设过多、过度的玩偶、古玩、宝物、模型或镜子之类的物件。办公室或书桌都是职场工作或念书的地方，如摆设过多的玩偶、古玩、宠物、模型，会占据办公桌、书桌的空间，导致职场工作及学业不务正事，同时也会让办公念书分心分神，不能专注，导致职场及血液成绩受影响。摆设镜子会让人想要照镜子，坐在办公桌或书桌办公念书，就会不由自主地弄那一张脸，而无心在职场办公桌或学业念书上。\n<color=#be764a>（6）化解方法：</color>\n办公桌或书桌，尽量不要有与念书办公无关的陈列摆设物件，最好只有办公及念书的器具，而且必须将桌面清开，打理得整齐清洁干燥没有晦气，方便自己能够办公念书，才能专注于职场工作或学业考试，职场及学业才能获得好运。如果在书房放置【沉香皂】自然散发的香气，可以平心静气，思维敏捷，事半功倍。";
                break;
            case "客厅":
                bzfsM = "客厅是全家人聚会、休闲、活动的共同空间，象征着家中的领导中心。客厅风水关系着家庭的运势和家庭关系的和睦，也关系着主人在家中或职场上的领导地位和运势能量，实为大事，不可不察。客厅风水是阳宅风水中最重要的一环。一个家庭整体住宅运的吉凶，无论是事业升迁的顺逆、运数的高低、家人财运的好坏、夫妻缘份的深浅、子女读书、考试的运、健康状况是否正常等都与客厅风水关系甚大，其重要性当然无与伦比。";
                dwjjM = "<color=#be764a>（1）客厅大小看性格</color>\n客厅应该是占住宅空间最大的地方，这样主人在家中和职场上才能有领导的权力地位。如果主人房比客厅大面积还大，主人在家中或者职场上就会显得专制独裁，这并不是好事。如果家中其他人员卧室比客厅大，主人在家中或者职场上就会失去权利地位，或出现小鬼当家。\n<color=#be764a>（2）化解方法:</color>\n应该把客厅的摆设简易化，照明采用白光灯为主，这样客厅就会显得又大又明亮。再配合黄光灯的柔和暖色调光线，或者放一块【沉香皂】自然散发香气，修身静心、减压平虚；可以让全家人亲情关系得到催化，更加和谐。\n<color=#be764a>（3）摆放金属应注意</color>\n客厅摆放刀剑或凶器等金属类物品，会使住宅的领导人在职场上或家中有耀武扬\n威、争强好斗，带有肃杀之气，处事如征战，容易与人为敌。\n<color=#be764a>（4）化解方法：</color>\n需要把刀剑凶器移到大门旁或书房中。这样可以镇守、开拓事业上的舞台。注意刀剑最好不要出鞘，没有外鞘的刀剑可以放在玻璃框架中，这样可以减低刀剑凶器的杀气。\n<color=#be764a>（5）摆放吉物需开光</color>\n客厅是摆放神佛像、吉祥物等物件的地方，目的当然是为了开运，但没有经过开光加持，或来路不明、出土文物、陪葬品等都会吸附或沾上不好的磁场，影响住宅平安。\n<color=#be764a>（6）化解方法：</color>\n神佛像、吉祥物应以开运及搭配住宅装饰为主，客厅不是物品收藏所。神佛像、吉祥物需要经过开光加持，数量不能过多，这样才能起到开运功效又不会令住宅犯灵异。";
                break;
            case "厨房":
                bzfsM = "在风水学中，厨房为财库所在，所以厨房风水的好坏，对家宅的财运，会有重要的影响，同时也是容易忽视的地方。当煮食之际，由于需要消耗氧气，室内会照成空气对流，室内的空气都会往厨房跑，厨房便形成了整个住宅气流的收容所。同时厨房是摆放民生物资、粮食的地方，吃得好不好，有没有钱在厨房都是显而易见的，所以厨房也是一家人能否有钱的财富位置，同时也是投资理财能否增加财运的风水位置。";
                dwjjM = "<color=#be764a>（1）刀具摆放有学问</color>\n厨房中的刀具是凶器，带有杀气和凶性能量，而如果刀具离炉火太近，煮食时刀具会受炉火加温而加重杀气和凶性能量，并把这些负面能量散发到厨房中。厨房是住宅中一个财富理财位，受到这些负面能量影响会令自己的财运变差，钱财越来越少。\n<color=#be764a>（2）化解方法:</color>\n需要把刀具移到离炉火至少六十公分的地方，当然最好就是把道具放到橱柜里面。\n<color=#be764a>（3）油污不清挡财道</color>\n厨房免不了有油迹，因为厨房主管财富理财，油迹不经常清洗就会影响理财能力，丧失好的财运。\n<color=#be764a>（（4）化解方法：</color>\n每次做饭后都要养成随手清洁厨房的好习惯，不要让油污破坏厨房的风水。\n<color=#be764a>（5）厨房不能养宠物</color>\n宠物都有它的阴性磁场，也易带着细菌，产生晦气。如果将宠物饲养在主掌财库、投资理财的厨房风水里，这复性的能量及晦气将破坏厨房的气场，让投资理财理不起来。\n<color=#be764a>（6）化解方法：</color>\n赶快将宠物从厨房里面移出，并将厨房彻底打理得整齐清洁干净，让细菌不易在厨房滋生。\n<color=#be764a>（7）瓦斯灶台需稳固</color>\n瓦斯灶台是炉火燃烧的物器，也是厨房财库的核心，如果瓦斯灶台的台座下方是开放的空间或位置沉陷，瓦斯灶台就会失去稳固的气势，也会让厨房财库、投资理财的核心变成空心的，赚进来的钱财就不容易留守。\n<color=#be764a>（8）化解方法：</color>\n只要将瓦斯灶台的台座下面的开放空间做成柜子加门片，或是修善瓦斯灶火的座\n位，让瓦斯灶台有个稳固的气势即可。";
                break;
            case "餐厅":
                bzfsM = "餐厅就是我们日常进餐，解决温饱问题，享受美食的场所。餐厅在风水学中掌管一家人的物质享受能量，影响一家人生活上的衣食享受及收入方面的运程。其中餐桌的形状代表着不同的运势意识，需要按照家庭需要去选择。圆形的餐桌象征家庭关系和谐、人际关系圆润，有助于招财；方形的餐桌稳定屋宅磁场，有守财功效，适合世家家庭；六角形的餐桌展现权势地位，适合家势显赫的家庭。";
                dwjjM = "<color=#be764a>（1）餐桌大小需适当</color>\n餐厅是主掌一家人的物质享受能量，餐桌即是物质享受运势的主角，餐桌的大小及方圆，及关系物质享受的主要运势关键。餐厅小，餐桌大，餐桌面积吃掉餐厅面积，家人容易出现无度的物质享受，物质享受受重于一切，并因为物质享受而吃掉积蓄，甚至可能因此而负债。餐厅大，餐桌小，餐厅面积吃掉餐桌面积，家人对物质享受容易出现无度的苛刻，过分地省吃俭用，纵使因此而多存些积蓄，欲是过着贫贱的人生。\n<color=#be764a>（2）化解方法:</color>\n将餐厅与餐桌的面积拜访装设计成恰当的比例，物质享受与积蓄才能取得平衡。\n<color=#be764a>（3）用餐过程不宜争</color>\n用餐的氛围相当重要，如用餐时有怒气、争吵、气急败坏，将影响情绪，吃下的是一肚子气，这是一种负性、败坏风水的能量，它会妨碍享受物质生活的好运，或产生生活中衍生的疾病。有任何怒气、不愉快的事，千万不要再用餐时发泄，用餐时也不要制造出怒气、真吵、气急败坏的氛围。\n<color=#be764a>（4）化解方法：</color>\n尽量配合一些轻柔的轻音乐，透过优雅的音波，调节当下的氛围与磁场。\n<color=#be764a>（5）餐厅环境要装饰</color>\n餐厅时用餐的场所，现场空间环境的氛围，应该要有助于用餐进食的情绪，所以来点有气氛的灯光或摆设，将有助于享受物质生活的好运。如果餐厅的环境空荡荡、冷冰冰的，那物质生活的享受上，就会比较清苦、粗俗。\n<color=#be764a>（6）化解方法：</color>\n餐厅进来哪个是勇敢性的黄光束来照明，有水晶灯的点缀更佳。当然，鲜花也是少不了的摆设物品，因为鲜花有生命，即有能量，最建议使用兰花盆栽，提升餐厅风水的能量，有助于物质生活的享受运势。\n<color=#be764a>（7）餐厅位置有讲究</color>\n如大门一直线正冲着餐厅，家人见为衣食生活卖命给工作。如个人房门一直现正冲着餐桌，则睡在该房的当事人，将为衣食生活卖命给工作。如厨房门一直线正冲着餐桌，家人将为衣食生活掏空积蓄。如厕所门一直线正冲着餐桌，家人将为衣食生活承担衰、烂事。\n<color=#be764a>（8）化解方法：</color>\n可挪动一直线被正冲的餐桌，或在餐桌与闷得一直线正对与之间，摆设适当的屏障物，隔开彼此间一直线的对冲。\n<color=#be764a>（9）电梯餐桌讲格局</color>\n楼梯、电梯一直线对冲餐桌，将为三餐衣食生活享受劳其筋骨。如一直线正冲大门，将为三餐衣食生活享受卖命给工作，如正对个人房间，则影响该睡房的当事人。如一直线正冲厨房门，将为三餐衣食生活享受淘空积蓄。\n<color=#be764a>（10）化解方法：</color>\n可挪开一直线被正冲的餐桌，或在餐桌与楼梯、电梯的一直线正对之间，摆设适当的屏障物，隔开彼此间一直线的对冲。";
                break;
            case "卫生间":
                bzfsM = "在家居风水中，卫生间风水绝对不能小觑！卫生间的作用是供人排泄大小便和洗澡的地方，象征着把人体中的衰运、背运都排出体外，是人排出废物垃圾的风水环境，同时也是主管家庭的健康青春场所。卫生间不能设在住宅的中心，根据洛书方位，中央属土，而浴厕属水，如将属水的浴厕设在属土的中央位置，就会发生土克水的毛病，所以如果卫生间在住宅中央，建议还是把卫生间改为其它住宅布局。卫生间作为家居中的必备，其布局与气候、经济条件，文化、生活习惯，家庭人员构成等等都有很大关系。";
                dwjjM = "<color=#be764a>（1）卫生间最忌讳</color>\n卫生间是排泄洗澡的地方，所以湿气最重，也是最容易发生异臭之气、藏污的地方，号称风水杀手。\n<color=#be764a>（2）化解方法:</color>\n卫生间除了要打理整齐、清洁、干燥，没有湿气之外，也要善用色系及灯光，让卫生间洁亮。卫生间的地砖、壁砖、浴缸、马桶及其设备，尽量选用明亮的色系，灯光如用黄光，照明度亦要足够，卫生间才不会显得阴暗，同时也较容易发现污垢，利于清洁，保持最优的气场。\n<color=#be764a>（3）杂物不能乱摆放</color>\n卫生间和厨房两地是最容易堆积杂物的场所，尤其卫生间有很高的湿气，最易让杂物、瓶罐、刷牙杯子发霉，同时洗洁剂也易滴漏，增加卫生间的污秽气场，间接败坏宅中的风水，招来厄运。\n<color=#be764a>（4）化解方法：</color>\n清洁及收纳是打理阳宅风水最重要的不二法门，也是维持风水好气场的最佳办法，尤其一些不要的东西，一定要清理丢弃，不要一直堆积在家宅或湿气最重的卫生间，这样才能减低卫生间污秽的气场，解决卫生间对风水、运势及健康的伤害。";
                break;
            case "卧室":
                bzfsM = "我们一生基本上三分之一的时间都是在卧室中度过，一个舒适的卧室会消除一整天的烦恼和疲倦。另一方面，我们一生中有三分之一的时间是处于卧室这个风水磁场中，而对于已婚人士来说，卧室更是夫妻两人的私密空间，卧室的风水磁场会左右着夫妻间的婚姻运势。卧室在我们生活中扮演着非常重要的角色，因此卧室风水也是整个住宅风水的重要组成部分。有了好的卧室风水会让我们拥有愉悦的心情，一个健康的身体和好的运势。";
                dwjjM = "<color=#be764a>（1）卧室灯光有讲究</color>\n灯光是种能量、磁场，它有冷暖色温，它除了影响人的视觉神经，也影响风水磁场的运势，卧房的灯光，当然也影响夫妻之间的美满幸福运势。夫或妻，黏自己黏得很厉害，想麦芽糖般的黏牙齿，甚至要夜夜春宵、索欲无度，是会令人难以消受的。\n<color=#be764a>（2）化解方法:</color>\n夫妻卧房里的灯光就可改用白色灯光的理性光，寝室选用一些微冷色调的花色，例如：淡绿、淡蓝、青色、深紫色等。如果夫或妻对自己的言行较为粗鲁、疏离、冰冷，当然得用柔和、陶冶气氛的感性光、黄色灯光源来照明夫妻卧房，寝室就选用一些暖色调的花色，例如：粉红、粉紫红、米黄、温黄色等，利用光能及光谱的气氛及磁场来影响人的思考与情绪，调节运势。\n<color=#be764a>（3）卧室杂乱阻感情</color>\n若是房间里就像仓库一般，堆满臭酸、污秽的脏衣物，这样该房间相处的人或夫妻，就容易出现翻旧账的是非问题，拿不愉快的陈年往事来争吵。\n<color=#be764a>（4）化解方法：</color>\n需要经常打扫房间卫生，保持房间整洁干净，同时请【夫妻合和符】来增强情侣或夫妻间的正能力，来破除夫妻之间常爱翻旧账的是非问题。\n<color=#be764a>（5）摆放图雕有讲究</color>\n画像、雕像或者偶像，都是有形有体，具体的图或个体，如果是来路不明、出土品，或者经过诅咒、陪葬，有可能会有念力、能力、磁场附入，将易出现灵异问题，或产生鬼怪的事件，影响运势。画像、雕像或者是偶像，最好选择全新还没使用过的制品，化纤更不要经过他人使用，避免沾附念力、能量、磁场。如果是出土品或陪葬品，最好不要收藏、摆设，更要小心曾经被下过诅咒，才不会招附灵异磁场，产生灵机鬼怪的时间，带来厄运。\n<color=#be764a>（6）化解方法：</color>\n如觉得欲摆设的画像、雕像或者是偶像，有来源及磁场干净的疑虑，又非收藏摆设不可，那一定要先经过专家的清净驱邪，才安全又安心。";
                break;
        }

        // A new dictionary is built on every call and holds exactly one entry, which carries both
        // texts at once.
        Dictionary<string, string> dict = new Dictionary<string, string>();

        // Add cannot collide because the dictionary is fresh. For an unknown room name the entry
        // maps the empty string to the empty string, so a miss can only be told apart from a match
        // by checking for that empty key.
        dict.Add(bzfsM, dwjjM);

        return dict;
    }

    /// <summary>
    /// Builds a new list with the same length and order as the input, leaving the input list
    /// unmodified. Each 2 becomes 0, each 3 becomes 1, and every other value is copied unchanged.
    /// Example: [1, 2, 3, 0] becomes [1, 0, 1, 0]. A null list throws when the foreach starts, and
    /// an empty list gives an empty result.
    /// </summary>
    public static List<int> getBenGua(List<int> list) {
        List<int> newList = new List<int>();

        // Values other than 2 and 3 are copied as they are, including negatives or numbers above
        // 3, because no range is checked.
        foreach (int item in list) {
            if (item == 2) {
                newList.Add(0);
            } else if (item == 3) {
                newList.Add(1);
            } else {
                newList.Add(item);
            }
        }

        return newList;
    }

    /// <summary>
    /// Mirrors getBenGua with the swap reversed: each 2 becomes 1, each 3 becomes 0, and other
    /// values pass through. The same input [1, 2, 3, 0] gives [1, 1, 0, 0]. The two methods
    /// therefore agree at every position that was not 2 or 3 and differ at every position that was.
    /// </summary>
    public static List<int> getFanGua(List<int> list) {
        List<int> newList = new List<int>();

        foreach (int item in list) {
            if (item == 2) {
                newList.Add(1);
            } else if (item == 3) {
                newList.Add(0);
            } else {
                newList.Add(item);
            }
        }

        return newList;
    }

    /// <summary>
    /// Returns six spirit names as one comma-separated string for a single day-stem character.
    /// Every result is the same cycle 青龙, 朱雀, 勾陈, 腾蛇, 白虎, 玄武, rotated to a different starting name.
    /// 甲/乙, 丙/丁, 庚/辛 and 壬/癸 share a start in pairs, while 戊 and 己 each get their own, which is how
    /// six starts cover ten stems. Example: 丙 starts at 朱雀 and wraps round to end at 青龙.
    /// </summary>
    public static string liuyaoliushen(string tiangan_ri) {
        var result = string.Empty;
        switch (tiangan_ri) {
            case "甲":
            case "乙":
                result = "青龙,朱雀,勾陈,腾蛇,白虎,玄武";
                break;
            case "丙":
            case "丁":
                result = "朱雀,勾陈,腾蛇,白虎,玄武,青龙";
                break;
            case "戊":
                result = "勾陈,腾蛇,白虎,玄武,青龙,朱雀";
                break;
            case "己":
                result = "腾蛇,白虎,玄武,青龙,朱雀,勾陈";
                break;
            case "庚":
            case "辛":
                result = "白虎,玄武,青龙,朱雀,勾陈,腾蛇";
                break;
            case "壬":
            case "癸":
                result = "玄武,青龙,朱雀,勾陈,腾蛇,白虎";
                break;
            // Any other input, such as a branch, a two-character pair or a stem with surrounding
            // whitespace, returns an empty string rather than a shorter list.
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Maps a two-character stem-branch pair to the two branches returned for its group of ten. The
    /// sixty listed pairs fall into six runs that each begin with a 甲 stem, and every pair in a run
    /// gets the same result. For example, 丙寅 lies in the run from 甲子 to 癸酉 and returns 戌亥. Each
    /// returned value is two branch characters joined without a separator.
    /// </summary>
    public static string kongwangcha(string ganzhi_yidui) {
        var result = string.Empty;
        switch (ganzhi_yidui) {
            case "甲子":
            case "乙丑":
            case "丙寅":
            case "丁卯":
            case "戊辰":
            case "己巳":
            case "庚午":
            case "辛未":
            case "壬申":
            case "癸酉":
                result = "戌亥";
                break;
            case "甲戌":
            case "乙亥":
            case "丙子":
            case "丁丑":
            case "戊寅":
            case "己卯":
            case "庚辰":
            case "辛巳":
            case "壬午":
            case "癸未":
                result = "申酉";
                break;
            case "甲申":
            case "乙酉":
            case "丙戌":
            case "丁亥":
            case "戊子":
            case "己丑":
            case "庚寅":
            case "辛卯":
            case "壬辰":
            case "癸巳":
                result = "午未";
                break;
            case "甲午":
            case "乙未":
            case "丙申":
            case "丁酉":
            case "戊戌":
            case "己亥":
            case "庚子":
            case "辛丑":
            case "壬寅":
            case "癸卯":
                result = "辰巳";
                break;
            case "甲辰":
            case "乙巳":
            case "丙午":
            case "丁未":
            case "戊申":
            case "己酉":
            case "庚戌":
            case "辛亥":
            case "壬子":
            case "癸丑":
                result = "寅卯";
                break;
            case "甲寅":
            case "乙卯":
            case "丙辰":
            case "丁巳":
            case "戊午":
            case "己未":
            case "庚申":
            case "辛酉":
            case "壬戌":
            case "癸亥":
                result = "子丑";
                break;
            // A string outside the listed sixty, such as 甲丑, which appears in no case, or a pair
            // with extra spaces, returns an empty string.
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Looks up shensha names by day stem first and the other branch second, through one inner
    /// switch per stem. When more than one name applies to the same pair, they come back joined by
    /// commas in a single string. For example, 乙 with 申 gives 天乙贵人,红艳, and splitting on commas
    /// yields each name separately. Pairs with no entry, or a stem that is not one of the ten,
    /// return an empty string.
    /// </summary>
    public static string bazishensha_tiangan(string rigan, string moudizhi) {
        var result = string.Empty;
        // The outer switch on rigan selects one inner table, and result is assigned at most once,
        // inside that table.
        switch (rigan) {
            case "甲":
                // Each inner switch lists only the branches that carry a name for that stem. Every
                // other branch hits default and leaves result empty.
                switch (moudizhi) {
                    case "丑":
                        result = "天乙贵人";
                        break;
                    case "未":
                        result = "天乙贵人";
                        break;
                    case "辰":
                        result = "金舆";
                        break;
                    case "巳":
                        result = "文昌";
                        break;
                    case "寅":
                        result = "禄神";
                        break;
                    case "卯":
                        result = "羊刃";
                        break;
                    case "申":
                        result = "红艳";
                        break;
                    case "午":
                        result = "红艳";
                        break;
                    case "亥":
                        result = "学堂";
                        break;
                    // 流霞,飞刃 and 学堂 appear only under 甲 and 乙, so other stems never return them
                    // whatever the branch is.
                    case "酉":
                        result = "流霞,飞刃";
                        break;
                    default:
                        break;
                }
                break;
            case "乙":
                switch (moudizhi) {
                    case "申":
                        result = "天乙贵人,红艳";
                        break;
                    case "子":
                        result = "天乙贵人";
                        break;
                    case "巳":
                        result = "金舆";
                        break;
                    case "午":
                        result = "文昌,红艳";
                        break;
                    case "卯":
                        result = "禄神";
                        break;
                    case "寅":
                        result = "羊刃";
                        break;
                    case "亥":
                        result = "学堂";
                        break;
                    case "酉":
                        result = "流霞,飞刃";
                        break;
                    default:
                        break;
                }
                break;
            case "丙":
                switch (moudizhi) {
                    case "酉":
                        result = "天乙贵人";
                        break;
                    case "亥":
                        result = "天乙贵人";
                        break;
                    case "未":
                        result = "金舆";
                        break;
                    case "申":
                        result = "文昌";
                        break;
                    case "巳":
                        result = "禄神";
                        break;
                    case "午":
                        result = "羊刃";
                        break;
                    case "寅":
                        result = "红艳";
                        break;
                    default:
                        break;
                }
                break;
            case "丁":
                switch (moudizhi) {
                    case "酉":
                        result = "天乙贵人,文昌";
                        break;
                    case "亥":
                        result = "天乙贵人";
                        break;
                    case "申":
                        result = "金舆";
                        break;
                    case "午":
                        result = "禄神";
                        break;
                    case "巳":
                        result = "羊刃";
                        break;
                    case "未":
                        result = "红艳";
                        break;
                    default:
                        break;
                }
                break;
            case "戊":
                switch (moudizhi) {
                    case "丑":
                        result = "天乙贵人";
                        break;
                    case "未":
                        result = "天乙贵人,金舆";
                        break;
                    case "申":
                        result = "文昌";
                        break;
                    case "巳":
                        result = "禄神";
                        break;
                    case "午":
                        result = "羊刃";
                        break;
                    case "辰":
                        result = "红艳";
                        break;
                    default:
                        break;
                }
                break;
            case "己":
                switch (moudizhi) {
                    case "申":
                        result = "天乙贵人,金舆";
                        break;
                    case "子":
                        result = "天乙贵人";
                        break;
                    case "酉":
                        result = "文昌";
                        break;
                    case "午":
                        result = "禄神";
                        break;
                    case "巳":
                        result = "羊刃";
                        break;
                    case "辰":
                        result = "红艳";
                        break;
                    default:
                        break;
                }
                break;
            case "庚":
                switch (moudizhi) {
                    case "寅":
                        result = "天乙贵人";
                        break;
                    case "午":
                        result = "天乙贵人";
                        break;
                    case "戌":
                        result = "金舆,红艳";
                        break;
                    case "亥":
                        result = "文昌";
                        break;
                    case "申":
                        result = "禄神";
                        break;
                    case "酉":
                        result = "羊刃";
                        break;
                    default:
                        break;
                }
                break;
            case "辛":
                switch (moudizhi) {
                    case "寅":
                        result = "天乙贵人";
                        break;
                    case "午":
                        result = "天乙贵人";
                        break;
                    case "亥":
                        result = "金舆";
                        break;
                    case "子":
                        result = "文昌";
                        break;
                    case "酉":
                        result = "禄神,红艳";
                        break;
                    case "申":
                        result = "羊刃";
                        break;
                    default:
                        break;
                }
                break;
            case "壬":
                switch (moudizhi) {
                    case "卯":
                        result = "天乙贵人";
                        break;
                    case "巳":
                        result = "天乙贵人";
                        break;
                    case "丑":
                        result = "金舆";
                        break;
                    case "寅":
                        result = "文昌";
                        break;
                    case "亥":
                        result = "禄神";
                        break;
                    case "子":
                        result = "羊刃,红艳";
                        break;
                    default:
                        break;
                }
                break;
            case "癸":
                switch (moudizhi) {
                    case "卯":
                        result = "天乙贵人,文昌";
                        break;
                    case "巳":
                        result = "天乙贵人";
                        break;
                    case "寅":
                        result = "金舆";
                        break;
                    case "子":
                        result = "禄神";
                        break;
                    case "亥":
                        result = "羊刃";
                        break;
                    case "申":
                        result = "红艳";
                        break;
                    default:
                        break;
                }
                break;
            // An unknown stem skips every inner table, so the branch argument is ignored and the
            // result stays empty.
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Places the first branch in one of four triples and compares the second branch against the
    /// two branches fixed for that triple, returning 桃花 for one and 驿马 for the other. Example: 寅, 午
    /// and 戌 share a table, so dizhi 午 with liuyao_dizhi 申 gives 驿马, and with 卯 gives 桃花. The two
    /// targets in each triple differ, so the result holds at most one name and never a comma-joined
    /// pair as in bazishensha_tiangan.
    /// </summary>
    public static string bazishensha_dizhi(string dizhi, string liuyao_dizhi) {
        var result = string.Empty;
        // Case labels that fall through share one inner switch, so all three branches of a group
        // give identical results for the same second branch.
        switch (dizhi) {
            case "寅":
            case "午":
            case "戌":
                // Only the two listed second branches produce a name; any other branch, including
                // one from the same triple, leaves the result empty.
                switch (liuyao_dizhi) {
                    case "卯":
                        result = "桃花";
                        break;
                    case "申":
                        result = "驿马";
                        break;
                    default:
                        break;
                }
                break;
            case "亥":
            case "卯":
            case "未":
                switch (liuyao_dizhi) {
                    case "子":
                        result = "桃花";
                        break;
                    case "巳":
                        result = "驿马";
                        break;
                    default:
                        break;
                }
                break;
            case "巳":
            case "酉":
            case "丑":
                switch (liuyao_dizhi) {
                    case "午":
                        result = "桃花";
                        break;
                    case "亥":
                        result = "驿马";
                        break;
                    default:
                        break;
                }
                break;
            case "申":
            case "子":
            case "辰":
                switch (liuyao_dizhi) {
                    case "酉":
                        result = "桃花";
                        break;
                    case "寅":
                        result = "驿马";
                        break;
                    default:
                        break;
                }
                break;
            // A first branch outside these twelve, or an empty or null string, leaves the result
            // empty whatever the second argument is.
            default:
                break;
        }
        return result;
    }
}
