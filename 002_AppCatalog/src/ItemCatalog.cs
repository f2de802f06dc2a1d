/*
 * Builds a catalog of form field descriptors and works out which labels an individual return
 * needs. The constructor fills `entries` with the field list, using ids from a static counter.
 * `VisibleEntries` hands out that list, or a filtered copy in Basic mode. `CollectLabels` first
 * refreshes the return's requirement flags. It then emits labels in a fixed order, writes one
 * combined value into CalcEngine and removes forms that are no longer needed. `CollectExtraLabels`
 * runs `CollectLabels` and appends labels driven by stored field values. `ApplyOverrides` replaces
 * aliases on fields of another form. Many entry keys reuse the same `StringLookup` ids that
 * `CollectLabels` emits, for example 55914 and 55603.
 */
using System;
using System.Collections.Specialized;

namespace App.Catalog
{
	/// <summary>
	/// Catalog subclass whose field list is built once per instance. Its label logic reads an
	/// `IndividualReturn`, and its `CapturedIndex` and id counter are static, so every instance
	/// shares them.
	/// </summary>
	public class ItemCatalog : FormCatalogBase
	{
		/// <summary>
		/// Passes the context, options, index and version straight to the base, then builds the
		/// entry list. Each entry takes the next value of the static `nextFieldId`. The first
		/// instance ever built numbers its entries from 500 upward, and a later instance continues
		/// from wherever the counter stopped.
		/// </summary>
		public ItemCatalog(FormContext context, FormOptions options, int index, int version) : base(context, options, index, version)
		{
			// Array order matters. `VisibleEntries` returns it as is, and `CapturedIndex` is a
			// position in it. Entries that share an option set come in pairs or triples and differ
			// only in the integer argument. The person pairs use 0 and 10 and match the `(0)` and
			// `(1)` calls of `NeedsPersonFormA` through `G` in `CollectLabels`. The slot triples
			// use 0, 1 and 2 and match `NeedsSlotFormA` and `NeedsSlotFormB`.
			this.entries = new FormField[]
			{
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55914), -1, ItemCatalog.OptionSet1, StringLookup.Get(57619), StringLookup.Get(57674), false),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57735), StringLookup.Get(57746), StringLookup.Get(57789), StringLookup.Get(57832), StringLookup.Get(57879), false),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55923), StringLookup.Get(57928), StringLookup.Get(57967), StringLookup.Get(58006), StringLookup.Get(58176), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55980), StringLookup.Get(58352), StringLookup.Get(58391), StringLookup.Get(58430), StringLookup.Get(58493), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55994), StringLookup.Get(58552), StringLookup.Get(58591), StringLookup.Get(58630), StringLookup.Get(58723), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56044), StringLookup.Get(58832), StringLookup.Get(58873), StringLookup.Get(58914), StringLookup.Get(58981), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56060), StringLookup.Get(59062), StringLookup.Get(59095), StringLookup.Get(59174), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56087), StringLookup.Get(59259), StringLookup.Get(59292), StringLookup.Get(59397), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56101), -1, ItemCatalog.OptionSet4, StringLookup.Get(59512), StringLookup.Get(59585), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56115), StringLookup.Get(59658), StringLookup.Get(59697), StringLookup.Get(59736), StringLookup.Get(59811), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56129), StringLookup.Get(59900), StringLookup.Get(59939), StringLookup.Get(59978), StringLookup.Get(60124), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56134), StringLookup.Get(60316), StringLookup.Get(60357), StringLookup.Get(60527), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56154), StringLookup.Get(60745), StringLookup.Get(60784), StringLookup.Get(60823), StringLookup.Get(60944), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56168), StringLookup.Get(61084), StringLookup.Get(61123), StringLookup.Get(61162), StringLookup.Get(61318), false),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56182), StringLookup.Get(61448), StringLookup.Get(61481), StringLookup.Get(61536), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56196), StringLookup.Get(61597), StringLookup.Get(61630), StringLookup.Get(61717), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56210), StringLookup.Get(61808), StringLookup.Get(61841), StringLookup.Get(61932), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56224), StringLookup.Get(62021), StringLookup.Get(62054), StringLookup.Get(62151), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56229), StringLookup.Get(62262), StringLookup.Get(62303), StringLookup.Get(62424), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56249), StringLookup.Get(62562), StringLookup.Get(62601), StringLookup.Get(62640), StringLookup.Get(62743), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56274), StringLookup.Get(62856), StringLookup.Get(62889), StringLookup.Get(63002), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56288), StringLookup.Get(63148), StringLookup.Get(63181), StringLookup.Get(63296), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56302), StringLookup.Get(63436), StringLookup.Get(63469), StringLookup.Get(63645), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56316), StringLookup.Get(63797), StringLookup.Get(63836), StringLookup.Get(63875), StringLookup.Get(63954), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56330), -1, ItemCatalog.OptionSet5, StringLookup.Get(64176), StringLookup.Get(64271), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56344), -1, ItemCatalog.OptionSet17, StringLookup.Get(64342), StringLookup.Get(64445), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56353), StringLookup.Get(64544), StringLookup.Get(64579), StringLookup.Get(64652), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56371), StringLookup.Get(64743), StringLookup.Get(64774), StringLookup.Get(64897), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(65027), StringLookup.Get(65040), StringLookup.Get(65075), StringLookup.Get(65194), true),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(65315), 0, StringLookup.Get(65332), StringLookup.Get(65411)),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(65534), 1, StringLookup.Get(65551), StringLookup.Get(65630)),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(65753), 2, StringLookup.Get(65770), StringLookup.Get(65849)),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(65972), 3, StringLookup.Get(65989), StringLookup.Get(66068)),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(66191), 4, StringLookup.Get(66208), StringLookup.Get(66287)),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(66410), 5, StringLookup.Get(66427), StringLookup.Get(66506)),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(66629), 6, StringLookup.Get(66646), StringLookup.Get(66725)),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(66848), 7, StringLookup.Get(66865), StringLookup.Get(66944)),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(67067), 8, StringLookup.Get(67084), StringLookup.Get(67163)),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(67286), 9, StringLookup.Get(67305), StringLookup.Get(67386)),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(67511), 10, StringLookup.Get(67530), StringLookup.Get(67611)),
				new FormGroupField(ItemCatalog.nextFieldId++, StringLookup.Get(67736), 11, StringLookup.Get(67755), StringLookup.Get(67836)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(67961), 0, StringLookup.Get(67976), StringLookup.Get(68057)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(68142), 1, StringLookup.Get(68157), StringLookup.Get(68238)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(68323), 2, StringLookup.Get(68338), StringLookup.Get(68419)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(68504), 3, StringLookup.Get(68519), StringLookup.Get(68600)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(68685), 4, StringLookup.Get(68700), StringLookup.Get(68781)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(68866), 5, StringLookup.Get(68881), StringLookup.Get(68962)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(69047), 6, StringLookup.Get(69064), StringLookup.Get(69149)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(69238), 7, StringLookup.Get(69255), StringLookup.Get(69340)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(69429), 8, StringLookup.Get(69446), StringLookup.Get(69531)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(69620), 9, StringLookup.Get(69637), StringLookup.Get(69722)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(69811), 10, StringLookup.Get(69828), StringLookup.Get(69913)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(70002), 11, StringLookup.Get(70019), StringLookup.Get(70104)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(70193), 12, StringLookup.Get(70210), StringLookup.Get(70295)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(70382), 13, StringLookup.Get(70399), StringLookup.Get(70484)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(70571), 14, StringLookup.Get(70588), StringLookup.Get(70673)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(70760), 15, StringLookup.Get(70777), StringLookup.Get(70862)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(70949), 16, StringLookup.Get(70966), StringLookup.Get(71051)),
				new FormListField(ItemCatalog.nextFieldId++, StringLookup.Get(71138), 17, StringLookup.Get(71155), StringLookup.Get(71240)),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(71327), StringLookup.Get(71350), StringLookup.Get(71401), StringLookup.Get(71452), StringLookup.Get(71630), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56380), StringLookup.Get(71820), StringLookup.Get(71869), StringLookup.Get(71992), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(72119), 0, ItemCatalog.OptionSet23, StringLookup.Get(72138), StringLookup.Get(72189), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56986), 0, ItemCatalog.OptionSet15, StringLookup.Get(72276), StringLookup.Get(72414), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57017), 1, ItemCatalog.OptionSet15, StringLookup.Get(72570), StringLookup.Get(72708), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57048), 2, ItemCatalog.OptionSet15, StringLookup.Get(72864), StringLookup.Get(73002), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56655), 0, ItemCatalog.OptionSet18, StringLookup.Get(73158), StringLookup.Get(73231), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56707), 10, ItemCatalog.OptionSet18, StringLookup.Get(73308), StringLookup.Get(73381), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56680), 0, ItemCatalog.OptionSet24, StringLookup.Get(73458), StringLookup.Get(73539), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56732), 10, ItemCatalog.OptionSet24, StringLookup.Get(73624), StringLookup.Get(73705), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56759), 0, ItemCatalog.OptionSet21, StringLookup.Get(73790), StringLookup.Get(73972), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56811), 10, ItemCatalog.OptionSet21, StringLookup.Get(74200), StringLookup.Get(74382), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56784), 0, ItemCatalog.OptionSet22, StringLookup.Get(74610), StringLookup.Get(74800), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56836), 10, ItemCatalog.OptionSet22, StringLookup.Get(75036), StringLookup.Get(75226), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56863), 0, ItemCatalog.OptionSet19, StringLookup.Get(75462), StringLookup.Get(75608), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56915), 10, ItemCatalog.OptionSet19, StringLookup.Get(75764), StringLookup.Get(75910), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56888), 0, ItemCatalog.OptionSet20, StringLookup.Get(76066), StringLookup.Get(76220), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56940), 10, ItemCatalog.OptionSet20, StringLookup.Get(76384), StringLookup.Get(76538), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56967), StringLookup.Get(76702), StringLookup.Get(76749), StringLookup.Get(76796), StringLookup.Get(76930), true),
				new ItemCatalog.NamedEntry(ItemCatalog.nextFieldId++, StringLookup.Get(56531), -1, StringLookup.Get(77084), StringLookup.Get(77201)),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57090), 0, ItemCatalog.OptionSet10, StringLookup.Get(77314), StringLookup.Get(77371), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57107), 1, ItemCatalog.OptionSet10, StringLookup.Get(77436), StringLookup.Get(77493), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57124), 2, ItemCatalog.OptionSet10, StringLookup.Get(77558), StringLookup.Get(77615), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56463), 0, ItemCatalog.OptionSet11, StringLookup.Get(77680), StringLookup.Get(77858), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56497), 1, ItemCatalog.OptionSet11, StringLookup.Get(78022), StringLookup.Get(78200), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56478), 0, ItemCatalog.OptionSet14, StringLookup.Get(78364), StringLookup.Get(78451), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56512), 1, ItemCatalog.OptionSet14, StringLookup.Get(78534), StringLookup.Get(78621), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56450), -1, ItemCatalog.OptionSet6, StringLookup.Get(78704), StringLookup.Get(78815), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56589), -1, ItemCatalog.OptionSet7, StringLookup.Get(78945), StringLookup.Get(79044), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(79155), StringLookup.Get(79168), StringLookup.Get(79203), StringLookup.Get(79308), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56435), StringLookup.Get(79411), StringLookup.Get(79454), StringLookup.Get(79497), StringLookup.Get(79570), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56420), StringLookup.Get(79691), StringLookup.Get(79734), StringLookup.Get(79777), StringLookup.Get(79941), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56553), -1, ItemCatalog.OptionSet12, StringLookup.Get(80097), StringLookup.Get(80212), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57079), StringLookup.Get(80339), StringLookup.Get(80378), StringLookup.Get(80417), StringLookup.Get(80538), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56542), -1, ItemCatalog.OptionSet3, StringLookup.Get(80714), StringLookup.Get(80771), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56632), StringLookup.Get(80840), StringLookup.Get(80891), StringLookup.Get(80942), StringLookup.Get(81178), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56568), -1, ItemCatalog.OptionSet13, StringLookup.Get(81430), StringLookup.Get(81596), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56598), StringLookup.Get(81788), StringLookup.Get(81827), StringLookup.Get(81922), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56615), StringLookup.Get(82025), StringLookup.Get(82064), StringLookup.Get(82214), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57141), -1, ItemCatalog.OptionSet8, StringLookup.Get(82376), StringLookup.Get(82449), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(82530), StringLookup.Get(82543), StringLookup.Get(82590), StringLookup.Get(82647), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57305), -1, ItemCatalog.OptionSet2, StringLookup.Get(82704), StringLookup.Get(82753), false),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(82810), StringLookup.Get(82831), StringLookup.Get(43202), StringLookup.Get(82868), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(82941), StringLookup.Get(82958), StringLookup.Get(82999), StringLookup.Get(83171), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55483), -1, ItemCatalog.OptionSet16, StringLookup.Get(83335), StringLookup.Get(83503), true),
				new FormAmountField(ItemCatalog.nextFieldId++, StringLookup.Get(40922), 0, StringLookup.Get(40941), StringLookup.Get(40996)),
				new FormAmountField(ItemCatalog.nextFieldId++, StringLookup.Get(41053), 1, StringLookup.Get(41072), StringLookup.Get(41127)),
				new FormAmountField(ItemCatalog.nextFieldId++, StringLookup.Get(41184), 2, StringLookup.Get(41203), StringLookup.Get(41258)),
				new FormAmountField(ItemCatalog.nextFieldId++, StringLookup.Get(41315), 3, StringLookup.Get(41334), StringLookup.Get(41389)),
				new FormAmountField(ItemCatalog.nextFieldId++, StringLookup.Get(41446), 4, StringLookup.Get(41465), StringLookup.Get(41520)),
				new FormAmountField(ItemCatalog.nextFieldId++, StringLookup.Get(41577), 5, StringLookup.Get(41596), StringLookup.Get(41651)),
				new FormSummary(ItemCatalog.nextFieldId++, StringLookup.Get(41708), 18, StringLookup.Get(41727), StringLookup.Get(41810)),
				new FormSummary(ItemCatalog.nextFieldId++, StringLookup.Get(41948), 19, StringLookup.Get(41967), StringLookup.Get(42050)),
				new FormSummary(ItemCatalog.nextFieldId++, StringLookup.Get(42188), 20, StringLookup.Get(42207), StringLookup.Get(42290)),
				new FormSummary(ItemCatalog.nextFieldId++, StringLookup.Get(42428), 21, StringLookup.Get(42447), StringLookup.Get(42530)),
				new FormSummary(ItemCatalog.nextFieldId++, StringLookup.Get(42668), 22, StringLookup.Get(42687), StringLookup.Get(42770)),
				new FormSummary(ItemCatalog.nextFieldId++, StringLookup.Get(42908), 23, StringLookup.Get(42927), StringLookup.Get(43010)),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55603), StringLookup.Get(83689), StringLookup.Get(83722), StringLookup.Get(83771), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55612), StringLookup.Get(83828), StringLookup.Get(83867), StringLookup.Get(83962), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55627), StringLookup.Get(84069), StringLookup.Get(84108), StringLookup.Get(84203), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55642), StringLookup.Get(84310), StringLookup.Get(84349), StringLookup.Get(84444), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55657), StringLookup.Get(84551), StringLookup.Get(84590), StringLookup.Get(84685), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(84792), 0, ItemCatalog.OptionSet9, StringLookup.Get(84807), StringLookup.Get(84967), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(85125), 1, ItemCatalog.OptionSet9, StringLookup.Get(85140), StringLookup.Get(84967), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55778), 0, ItemCatalog.OptionSet25, StringLookup.Get(85298), StringLookup.Get(85458), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55795), 10, ItemCatalog.OptionSet25, StringLookup.Get(85298), StringLookup.Get(85458), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55812), 0, ItemCatalog.OptionSet26, StringLookup.Get(85298), StringLookup.Get(85458), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55829), 10, ItemCatalog.OptionSet26, StringLookup.Get(85298), StringLookup.Get(85458), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55846), 0, ItemCatalog.OptionSet27, StringLookup.Get(85298), StringLookup.Get(85458), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55880), 10, ItemCatalog.OptionSet27, StringLookup.Get(85298), StringLookup.Get(85458), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55863), 0, ItemCatalog.OptionSet28, StringLookup.Get(85298), StringLookup.Get(85458), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(55897), 10, ItemCatalog.OptionSet28, StringLookup.Get(85298), StringLookup.Get(85458), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57310), StringLookup.Get(85640), StringLookup.Get(85677), StringLookup.Get(85730), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(85787), StringLookup.Get(85800), StringLookup.Get(85837), StringLookup.Get(85902), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57346), StringLookup.Get(86032), StringLookup.Get(86069), StringLookup.Get(86138), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(57374), StringLookup.Get(86199), StringLookup.Get(86236), StringLookup.Get(86283), true),
				new FormField(ItemCatalog.nextFieldId++, StringLookup.Get(56065), StringLookup.Get(86334), StringLookup.Get(86375), StringLookup.Get(86498), true)
			};
		}

		/// <summary>
		/// Returns the entries for display, and along the way records `CapturedIndex` the first
		/// time the entry keyed by lookup 55483 is found. That entry is the one built with
		/// `OptionSet16`, so the recorded value is the position of the entry right after it, which
		/// is the first `FormAmountField`.
		/// </summary>
		public override FormField[] VisibleEntries
		{
			get
			{
				// Any mode other than Basic sees the full list. Basic mode falls through to the
				// copying loop further down.
				if (AppPreferences.Mode != FormMode.Basic)
				{
					// The search runs only while `CapturedIndex` still holds its -1 sentinel.
					// Because the field is static, one instance's search serves all the others.
					if (ItemCatalog.CapturedIndex == -1)
					{
						for (int i = 0; i < this.entries.Length; i++)
						{
							if (this.entries[i].Key.Equals(StringLookup.Get(55483)))
							{
								// The stored value is one past the match. For a match at position
								// i the result is i + 1, so it points at the following entry, not
								// at the matched one.
								ItemCatalog.CapturedIndex = i + 1;
								break;
							}
						}
					}
					// Returns the `entries` field itself, not a copy, so a caller that writes into
					// the array changes this catalog's list.
					return this.entries;
				}
				// The copy has the same length as `entries`. When one entry is skipped, the last
				// slot stays null, so callers must accept null elements.
				FormField[] array = new FormField[this.entries.Length];
				int count = 0;
				for (int j = 0; j < this.entries.Length; j++)
				{
					// An entry is left out only while `CapturedIndex` is still -1 and its key
					// matches. That entry is dropped and the index is recorded in the same step.
					// Once the index is set, every entry is copied, including that one.
					if (ItemCatalog.CapturedIndex == -1 && this.entries[j].Key.Equals(StringLookup.Get(55483)))
					{
						ItemCatalog.CapturedIndex = j + 1;
					}
					else
					{
						array[count++] = this.entries[j];
					}
				}
				// Holds `count` filled slots, followed by a null slot if an entry was skipped.
				return array;
			}
		}

		/// <summary>
		/// Does nothing with the return or the report.
		/// </summary>
		public override void Initialize(TaxReturn taxReturn, ReportBuilder report)
		{
		}

		/// <summary>
		/// Each of the name properties does a fresh lookup on every call and keeps nothing cached.
		/// </summary>
		public override string ModeName
		{
			get
			{
				return StringLookup.Get(55492);
			}
		}

		public override string ShortName
		{
			get
			{
				return StringLookup.Get(55529);
			}
		}

		public override string LongName
		{
			get
			{
				return StringLookup.Get(55566);
			}
		}

		/// <summary>
		/// Builds a new array on every call, so a caller that changes it does not affect later
		/// calls.
		/// </summary>
		public override ScaleRange[] ScaleRanges
		{
			get
			{
				// Each range pairs two `ElementBounds`. The last four ranges also carry a signed
				// integer argument, and the first one uses the constructor without it.
				return new ScaleRange[]
				{
					new ScaleRange(new ElementBounds(42, 28), new ElementBounds(796, 162)),
					new ScaleRange(new ElementBounds(37, 1098), new ElementBounds(1256, 1609), 25),
					new ScaleRange(new ElementBounds(32, 1053), new ElementBounds(398, 1112), 25),
					new ScaleRange(new ElementBounds(42, 178), new ElementBounds(1246, 1081), -100),
					new ScaleRange(new ElementBounds(32, 1078), new ElementBounds(1260, 1614), -75)
				};
			}
		}

		/// <summary>
		/// Declared `virtual`, not `override`. It returns a new empty collection on each call, so
		/// anything a caller adds to it is not kept.
		/// </summary>
		public virtual StringCollection ExtraStrings
		{
			get
			{
				return new StringCollection();
			}
		}

		/// <summary>
		/// Produces the ordered label list for a return, in this order: the fixed label and the
		/// group labels, the per-person form labels, the numbered person labels, active slot
		/// labels, the individual form labels, and finally the detail labels. Along the way it
		/// renumbers dependents and children, sets one CalcEngine value, and removes forms whose
		/// requirement is false. Calling it changes engine state, not just the returned list.
		/// </summary>
		public override StringCollection CollectLabels(TaxReturn taxReturn)
		{
			// The `as` cast gives null for any return that is not an `IndividualReturn`, and then
			// the next call on `individual` throws a `NullReferenceException`.
			IndividualReturn individual = taxReturn as IndividualReturn;
			StringCollection labels = new StringCollection();
			StringCollection personLabels = new StringCollection();
			StringCollection detailLabels = new StringCollection();
			// Called before any `Needs*` flag is read, so every flag tested below is read after
			// this refresh.
			individual.UpdateRequirements();
			// This label is always first, whatever the flags say.
			labels.Add(StringLookup.Get(55603));
			// The four group flags each OR together a set of form requirements. All four decide
			// which group labels are added, but only the first two feed the CalcEngine value set
			// below.
			bool firstGroup = individual.NeedsForm01 || individual.NeedsForm02 || individual.NeedsForm03 || individual.NeedsForm04;
			bool secondGroup = individual.NeedsForm44 || individual.NeedsForm08 || individual.NeedsForm10 || individual.NeedsForm14 || individual.NeedsForm12;
			bool thirdGroup = individual.NeedsForm05 || individual.NeedsForm09 || individual.NeedsForm13 || individual.NeedsForm15 || individual.NeedsForm16 || individual.NeedsForm17 || individual.NeedsForm19 || individual.NeedsForm20 || individual.NeedsForm23 || individual.NeedsForm24 || individual.NeedsForm21 || individual.NeedsForm22;
			bool fourthGroup = individual.NeedsForm41 || individual.NeedsForm33;
			if (firstGroup)
			{
				labels.Add(StringLookup.Get(55612));
			}
			if (secondGroup)
			{
				labels.Add(StringLookup.Get(55627));
			}
			if (thirdGroup)
			{
				labels.Add(StringLookup.Get(55642));
			}
			if (fourthGroup)
			{
				labels.Add(StringLookup.Get(55657));
			}
			// The branches pick one of four values for the same target. First group only gives
			// lookup 11658, second only gives 11661, both give 11683, and neither gives 3329. For
			// example, a return needing only Form44 takes the second branch.
			if (firstGroup && !secondGroup)
			{
				CalcEngine.SetValue(StringLookup.Get(55672), StringLookup.Get(55693), StringLookup.Get(11658));
			}
			else if (!firstGroup && secondGroup)
			{
				CalcEngine.SetValue(StringLookup.Get(55672), StringLookup.Get(55693), StringLookup.Get(11661));
			}
			else if (firstGroup && secondGroup)
			{
				CalcEngine.SetValue(StringLookup.Get(55672), StringLookup.Get(55693), StringLookup.Get(11683));
			}
			else
			{
				CalcEngine.SetValue(StringLookup.Get(55672), StringLookup.Get(55693), StringLookup.Get(3329));
			}
			// `number` counts only included records, while the loop index counts slots. The two
			// drift apart whenever a slot is empty or not included.
			int number = 1;
			// Clears earlier numbering before the loop hands out new numbers from zero, so running
			// `CollectLabels` again does not carry old numbers forward.
			DependentRecord.ResetNumbers();
			for (int i = 0; i < DependentLimits.MaxCount; i++)
			{
				// A slot that is empty, or that holds a record of another type, comes back null
				// from the `as` cast and is skipped.
				DependentRecord dependent = CalcEngine.GetPerson(StringLookup.Get(55706), i) as DependentRecord;
				if (dependent != null && dependent.IsIncluded)
				{
					// Numbers are zero-based and dense over included dependents. If slots 0 and 2
					// are included, they get numbers 0 and 1.
					dependent.SetNumber(number - 1);
					// The person label uses the dense one-based count, but the detail label two
					// lines down uses the slot position. In the example above, the person labels
					// end in 1 and 2, and the detail labels end in 1 and 3.
					personLabels.Add(StringLookup.Get(55717) + number.ToString() + StringLookup.Get(1578));
					string prefix = StringLookup.Get(55728);
					int position = i + 1;
					detailLabels.Add(prefix + position.ToString() + StringLookup.Get(1578));
					number++;
				}
			}
			// Children are counted from 1 again, so a child can produce the same person label as a
			// dependent. The `Contains` check further down handles that.
			number = 1;
			ChildRecord.ResetNumbers();
			// Walks 18 child slots in three bands of six. Slots 0 to 5 use prefix lookup 55741,
			// slots 6 to 11 use 55765, and slots 12 to 17 use 55752.
			for (int j = 0; j < 18; j++)
			{
				string rowPrefix = StringLookup.Get(55741);
				// Tests `j >= 12` before `j >= 6`, so slot 13 gets prefix 55752 rather than 55765.
				if (j >= 12)
				{
					rowPrefix = StringLookup.Get(55752);
				}
				else if (j >= 6)
				{
					rowPrefix = StringLookup.Get(55765);
				}
				ChildRecord child = CalcEngine.GetPerson(StringLookup.Get(11375), j) as ChildRecord;
				if (child != null && child.IsIncluded)
				{
					child.SetNumber(number - 1);
					string label = StringLookup.Get(55717) + number.ToString() + StringLookup.Get(1578);
					// Adds a person label only once, even when a dependent already produced the
					// same number. With one included dependent and one included child, both
					// produce number 1, and the label appears a single time.
					if (!personLabels.Contains(label))
					{
						personLabels.Add(label);
					}
					// The position restarts in each band of six. Slot 13 gives 13 % 6 + 1 = 2, so
					// its detail label is prefix 55752 followed by 2.
					int position = j % 6 + 1;
					detailLabels.Add(rowPrefix + position.ToString() + StringLookup.Get(1578));
					number++;
				}
			}
			// Labels for person-indexed forms, with person 0 checked before person 1. Form C adds
			// two labels per person.
			if (individual.NeedsPersonFormA(0))
			{
				labels.Add(StringLookup.Get(55778));
			}
			if (individual.NeedsPersonFormA(1))
			{
				labels.Add(StringLookup.Get(55795));
			}
			if (individual.NeedsPersonFormB(0))
			{
				labels.Add(StringLookup.Get(55812));
			}
			if (individual.NeedsPersonFormB(1))
			{
				labels.Add(StringLookup.Get(55829));
			}
			if (individual.NeedsPersonFormC(0))
			{
				labels.Add(StringLookup.Get(55846));
				labels.Add(StringLookup.Get(55863));
			}
			if (individual.NeedsPersonFormC(1))
			{
				labels.Add(StringLookup.Get(55880));
				labels.Add(StringLookup.Get(55897));
			}
			// Person labels go after the per-person form labels and before the slot labels.
			// Dependents come first, then any new child numbers.
			foreach (string personLabel in personLabels)
			{
				labels.Add(personLabel);
			}
			// Checks six slots of the record set looked up with 11345. A slot counts only when it
			// is non-null and `IsActive`, and its label uses the one-based slot number.
			for (int k = 0; k < 6; k++)
			{
				PersonRecord person = CalcEngine.GetPerson(StringLookup.Get(11345), k);
				if (person != null && person.IsActive)
				{
					labels.Add(StringLookup.Get(11360) + System.Convert.ToString(k + 1) + StringLookup.Get(1578));
				}
			}
			// Reads slots 18 to 23 of the same set the child loop used for slots 0 to 17, with
			// labels numbered 1 to 6.
			for (int l = 0; l < 6; l++)
			{
				PersonRecord person = CalcEngine.GetPerson(StringLookup.Get(11375), 18 + l);
				if (person != null && person.IsActive)
				{
					labels.Add(StringLookup.Get(11422) + System.Convert.ToString(l + 1) + StringLookup.Get(1578));
				}
			}
			// Added whatever the flags say. It is the key of the first entry in the constructor's
			// list.
			labels.Add(StringLookup.Get(55914));
			// From here on, each form flag follows one pattern: when it is true the label is
			// added, and when it is false one or more named forms are removed from CalcEngine. The
			// removal happens even when the form was never present.
			if (individual.NeedsForm01)
			{
				labels.Add(StringLookup.Get(55923));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(55928));
				CalcEngine.RemoveForm(StringLookup.Get(55941));
				CalcEngine.RemoveForm(StringLookup.Get(55954));
				CalcEngine.RemoveForm(StringLookup.Get(55967));
			}
			if (individual.NeedsForm02)
			{
				labels.Add(StringLookup.Get(55980));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(55985));
			}
			if (individual.NeedsForm03)
			{
				labels.Add(StringLookup.Get(55994));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(55999));
				CalcEngine.RemoveForm(StringLookup.Get(56008));
				CalcEngine.RemoveForm(StringLookup.Get(56025));
			}
			if (individual.NeedsForm04)
			{
				labels.Add(StringLookup.Get(56044));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56049));
			}
			// `NeedsForm06` is checked only inside the Form05 branch, so its label can never
			// appear without Form05's label. `NeedsForm11` and `NeedsForm18` are nested the same
			// way.
			if (individual.NeedsForm05)
			{
				labels.Add(StringLookup.Get(56060));
				if (individual.NeedsForm06)
				{
					labels.Add(StringLookup.Get(56065));
				}
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56078));
			}
			if (individual.NeedsForm07)
			{
				labels.Add(StringLookup.Get(56087));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56092));
			}
			if (individual.NeedsForm08)
			{
				labels.Add(StringLookup.Get(56101));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56106));
			}
			if (individual.NeedsForm09)
			{
				labels.Add(StringLookup.Get(56115));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56120));
			}
			if (individual.NeedsForm10)
			{
				labels.Add(StringLookup.Get(56129));
				if (individual.NeedsForm11)
				{
					labels.Add(StringLookup.Get(56134));
				}
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56145));
			}
			if (individual.NeedsForm12)
			{
				labels.Add(StringLookup.Get(56154));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56159));
			}
			if (individual.NeedsForm13)
			{
				labels.Add(StringLookup.Get(56168));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56173));
			}
			if (individual.NeedsForm14)
			{
				labels.Add(StringLookup.Get(56182));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56187));
			}
			if (individual.NeedsForm15)
			{
				labels.Add(StringLookup.Get(56196));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56201));
			}
			if (individual.NeedsForm16)
			{
				labels.Add(StringLookup.Get(56210));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56215));
			}
			if (individual.NeedsForm17)
			{
				labels.Add(StringLookup.Get(56224));
				if (individual.NeedsForm18)
				{
					labels.Add(StringLookup.Get(56229));
				}
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56240));
			}
			if (individual.NeedsForm19)
			{
				labels.Add(StringLookup.Get(56249));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56254));
				CalcEngine.RemoveForm(StringLookup.Get(56263));
			}
			if (individual.NeedsForm20)
			{
				labels.Add(StringLookup.Get(56274));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56279));
			}
			if (individual.NeedsForm21)
			{
				labels.Add(StringLookup.Get(56288));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56293));
			}
			if (individual.NeedsForm22)
			{
				labels.Add(StringLookup.Get(56302));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56307));
			}
			if (individual.NeedsForm23)
			{
				labels.Add(StringLookup.Get(56316));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56321));
			}
			if (individual.NeedsForm24)
			{
				labels.Add(StringLookup.Get(56330));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56335));
			}
			// This flag and the ones from Form27 to Form43 have no else branch. When they are
			// false, only the label is left out, and nothing is removed.
			if (individual.NeedsForm25)
			{
				labels.Add(StringLookup.Get(56344));
			}
			if (individual.NeedsForm26)
			{
				labels.Add(StringLookup.Get(56353));
			}
			else
			{
				CalcEngine.RemoveForm(StringLookup.Get(56358));
			}
			if (individual.NeedsForm27)
			{
				labels.Add(StringLookup.Get(56371));
			}
			if (individual.NeedsForm28)
			{
				labels.Add(StringLookup.Get(56380));
			}
			if (individual.NeedsForm29)
			{
				labels.Add(StringLookup.Get(56407));
			}
			if (individual.NeedsForm30)
			{
				labels.Add(StringLookup.Get(56420));
			}
			if (individual.NeedsForm31)
			{
				labels.Add(StringLookup.Get(56435));
			}
			if (individual.NeedsForm32)
			{
				labels.Add(StringLookup.Get(56450));
			}
			// Form D adds two labels for each person, in the order person 0 then person 1.
			if (individual.NeedsPersonFormD(0))
			{
				labels.Add(StringLookup.Get(56463));
				labels.Add(StringLookup.Get(56478));
			}
			if (individual.NeedsPersonFormD(1))
			{
				labels.Add(StringLookup.Get(56497));
				labels.Add(StringLookup.Get(56512));
			}
			if (individual.NeedsForm33)
			{
				labels.Add(StringLookup.Get(56531));
			}
			if (individual.NeedsForm34)
			{
				labels.Add(StringLookup.Get(56542));
			}
			if (individual.NeedsForm35)
			{
				labels.Add(StringLookup.Get(56553));
			}
			if (individual.NeedsForm36)
			{
				labels.Add(StringLookup.Get(56568));
			}
			if (individual.NeedsForm37)
			{
				labels.Add(StringLookup.Get(56589));
			}
			if (individual.NeedsForm38)
			{
				labels.Add(StringLookup.Get(56598));
			}
			if (individual.NeedsForm39)
			{
				labels.Add(StringLookup.Get(56615));
			}
			if (individual.NeedsForm40)
			{
				labels.Add(StringLookup.Get(56632));
			}
			// These flags were already tested above, but for different labels. Here the form-A
			// label of a person is followed by the form-E label of the same person, and B, C and
			// F, G follow the same pattern.
			if (individual.NeedsPersonFormA(0))
			{
				labels.Add(StringLookup.Get(56655));
			}
			if (individual.NeedsPersonFormE(0))
			{
				labels.Add(StringLookup.Get(56680));
			}
			if (individual.NeedsPersonFormA(1))
			{
				labels.Add(StringLookup.Get(56707));
			}
			if (individual.NeedsPersonFormE(1))
			{
				labels.Add(StringLookup.Get(56732));
			}
			if (individual.NeedsPersonFormB(0))
			{
				labels.Add(StringLookup.Get(56759));
			}
			if (individual.NeedsPersonFormF(0))
			{
				labels.Add(StringLookup.Get(56784));
			}
			if (individual.NeedsPersonFormB(1))
			{
				labels.Add(StringLookup.Get(56811));
			}
			if (individual.NeedsPersonFormF(1))
			{
				labels.Add(StringLookup.Get(56836));
			}
			if (individual.NeedsPersonFormC(0))
			{
				labels.Add(StringLookup.Get(56863));
			}
			if (individual.NeedsPersonFormG(0))
			{
				labels.Add(StringLookup.Get(56888));
			}
			if (individual.NeedsPersonFormC(1))
			{
				labels.Add(StringLookup.Get(56915));
			}
			if (individual.NeedsPersonFormG(1))
			{
				labels.Add(StringLookup.Get(56940));
			}
			if (individual.NeedsForm41)
			{
				labels.Add(StringLookup.Get(56967));
			}
			// Slot forms are checked for slots 0, 1 and 2 in turn, and each slot gives its own
			// label.
			if (individual.NeedsSlotFormA(0))
			{
				labels.Add(StringLookup.Get(56986));
			}
			if (individual.NeedsSlotFormA(1))
			{
				labels.Add(StringLookup.Get(57017));
			}
			if (individual.NeedsSlotFormA(2))
			{
				labels.Add(StringLookup.Get(57048));
			}
			if (individual.NeedsForm42)
			{
				labels.Add(StringLookup.Get(57079));
			}
			if (individual.NeedsSlotFormB(0))
			{
				labels.Add(StringLookup.Get(57090));
			}
			if (individual.NeedsSlotFormB(1))
			{
				labels.Add(StringLookup.Get(57107));
			}
			if (individual.NeedsSlotFormB(2))
			{
				labels.Add(StringLookup.Get(57124));
			}
			if (individual.NeedsForm43)
			{
				labels.Add(StringLookup.Get(57141));
			}
			// Detail labels always come last, in slot order: dependents first, then children.
			foreach (string detailLabel in detailLabels)
			{
				labels.Add(detailLabel);
			}
			// The list can hold repeated labels, because only person labels are checked with
			// `Contains`.
			return labels;
		}

		/// <summary>
		/// Starts from the full `CollectLabels` result, so every side effect of that method happens
		/// here too. It then appends up to four labels based on stored field values.
		/// </summary>
		public override StringCollection CollectExtraLabels(TaxReturn taxReturn)
		{
			StringCollection source = this.CollectLabels(taxReturn);
			// Any single set value among the listed field pairs adds lookup 57305 once. The pair
			// 57221/57230 also appears in its own check below, so setting it adds both 57305 and
			// 57310.
			if (IsSet(GetFieldValue(StringLookup.Get(57158), StringLookup.Get(57169))) || IsSet(GetFieldValue(StringLookup.Get(57158), StringLookup.Get(57182))) || IsSet(GetFieldValue(StringLookup.Get(57158), StringLookup.Get(57195))) || IsSet(GetFieldValue(StringLookup.Get(57158), StringLookup.Get(57182))) || IsSet(GetFieldValue(StringLookup.Get(57158), StringLookup.Get(57208))) || IsSet(GetFieldValue(StringLookup.Get(57221), StringLookup.Get(57230))) || IsSet(GetFieldValue(StringLookup.Get(57158), StringLookup.Get(57245))) || IsSet(GetFieldValue(StringLookup.Get(57158), StringLookup.Get(57260))) || IsSet(GetFieldValue(StringLookup.Get(57158), StringLookup.Get(57275))) || IsSet(GetFieldValue(StringLookup.Get(57158), StringLookup.Get(57290))))
			{
				source.Add(StringLookup.Get(57305));
			}
			// Each of these three checks is independent and looks at one field. The labels are
			// appended in the order 57310, 57346, 57374.
			if (IsSet(GetFieldValue(StringLookup.Get(57221), StringLookup.Get(57230))))
			{
				source.Add(StringLookup.Get(57310));
			}
			if (IsSet(GetFieldValue(StringLookup.Get(57221), StringLookup.Get(57331))))
			{
				source.Add(StringLookup.Get(57346));
			}
			if (IsSet(GetFieldValue(StringLookup.Get(57221), StringLookup.Get(57359))))
			{
				source.Add(StringLookup.Get(57374));
			}
			return source;
		}

		/// <summary>
		/// Replaces the alias list on up to three fields of the given form. Each call assigns a new
		/// array, so any aliases already set are lost, not merged.
		/// </summary>
		public override void ApplyOverrides(FormBase form)
		{
			// Each lookup is guarded, so a form that lacks one of these fields keeps working, and
			// the other fields still get their aliases.
			FormField field = form.FindField(StringLookup.Get(376));
			if (field != null)
			{
				field.Aliases = new string[]
				{
					StringLookup.Get(57395),
					StringLookup.Get(57438)
				};
			}
			field = form.FindField(StringLookup.Get(9663));
			if (field != null)
			{
				field.Aliases = new string[]
				{
					StringLookup.Get(57481)
				};
			}
			field = form.FindField(StringLookup.Get(57520));
			if (field != null)
			{
				field.Aliases = new string[]
				{
					StringLookup.Get(57529),
					StringLookup.Get(57574)
				};
			}
		}

		/// <summary>
		/// -1 means not yet found. Once `VisibleEntries` sets it, nothing here resets it, and
		/// because it is public and static, every instance and outside code share the value.
		/// </summary>
		public static int CapturedIndex = -1;
		/// <summary>
		/// Option sets are static and shared by all instances. Every entry built with one holds the
		/// same array reference.
		/// </summary>
		private static string[] OptionSet1 = new string[]
		{
			StringLookup.Get(86672),
			StringLookup.Get(86711),
			StringLookup.Get(86750),
			StringLookup.Get(86789)
		};
		/// <summary>
		/// Set once by the constructor and read by `VisibleEntries`, which can hand it out
		/// directly.
		/// </summary>
		private FormField[] entries;
		private static string[] OptionSet2 = new string[]
		{
			StringLookup.Get(86828),
			StringLookup.Get(86869),
			StringLookup.Get(86910),
			StringLookup.Get(86951),
			StringLookup.Get(86992),
			StringLookup.Get(87033)
		};
		private static string[] OptionSet3 = new string[]
		{
			StringLookup.Get(87074),
			StringLookup.Get(87113),
			StringLookup.Get(87152)
		};
		private static string[] OptionSet4 = new string[]
		{
			StringLookup.Get(87426),
			StringLookup.Get(87465),
			StringLookup.Get(87504)
		};
		private static string[] OptionSet5 = new string[]
		{
			StringLookup.Get(87543),
			StringLookup.Get(87582),
			StringLookup.Get(87621)
		};
		private static string[] OptionSet6 = new string[]
		{
			StringLookup.Get(87660),
			StringLookup.Get(87701),
			StringLookup.Get(87742)
		};
		private static string[] OptionSet7 = new string[]
		{
			StringLookup.Get(87783),
			StringLookup.Get(87820),
			StringLookup.Get(87857)
		};
		private static string[] OptionSet8 = new string[]
		{
			StringLookup.Get(87894),
			StringLookup.Get(87939),
			StringLookup.Get(87984),
			StringLookup.Get(88029),
			StringLookup.Get(88074),
			StringLookup.Get(88119)
		};
		private static string[] OptionSet9 = new string[]
		{
			StringLookup.Get(88164)
		};
		private static string[] OptionSet10 = new string[]
		{
			StringLookup.Get(88197),
			StringLookup.Get(88236)
		};
		private static string[] OptionSet11 = new string[]
		{
			StringLookup.Get(88275),
			StringLookup.Get(88312)
		};
		private static string[] OptionSet12 = new string[]
		{
			StringLookup.Get(88349),
			StringLookup.Get(88392),
			StringLookup.Get(88435),
			StringLookup.Get(88478)
		};
		private static string[] OptionSet13 = new string[]
		{
			StringLookup.Get(88521),
			StringLookup.Get(88570),
			StringLookup.Get(88619)
		};
		private static string[] OptionSet14 = new string[]
		{
			StringLookup.Get(88668),
			StringLookup.Get(88709)
		};
		/// <summary>
		/// Shared by the three slot-indexed entries built with 0, 1 and 2, so all three offer the
		/// same options.
		/// </summary>
		private static string[] OptionSet15 = new string[]
		{
			StringLookup.Get(88750),
			StringLookup.Get(88803)
		};
		private static string[] OptionSet16 = new string[]
		{
			StringLookup.Get(88856),
			StringLookup.Get(88893),
			StringLookup.Get(88930),
			StringLookup.Get(88967)
		};
		private static string[] OptionSet17 = new string[]
		{
			StringLookup.Get(89004),
			StringLookup.Get(89043),
			StringLookup.Get(89082),
			StringLookup.Get(89121)
		};
		/// <summary>
		/// Used by the person-0 entry (argument 0) and the person-1 entry (argument 10).
		/// `OptionSet19` to `OptionSet28` are shared by entry pairs in the same way.
		/// </summary>
		private static string[] OptionSet18 = new string[]
		{
			StringLookup.Get(89458),
			StringLookup.Get(89505),
			StringLookup.Get(89552),
			StringLookup.Get(89599),
			StringLookup.Get(89646)
		};
		private static string[] OptionSet19 = new string[]
		{
			StringLookup.Get(89693),
			StringLookup.Get(89740),
			StringLookup.Get(89787),
			StringLookup.Get(89834),
			StringLookup.Get(89881)
		};
		private static string[] OptionSet20 = new string[]
		{
			StringLookup.Get(89928),
			StringLookup.Get(89983)
		};
		private static string[] OptionSet21 = new string[]
		{
			StringLookup.Get(90038),
			StringLookup.Get(90085),
			StringLookup.Get(90132),
			StringLookup.Get(90179),
			StringLookup.Get(90226)
		};
		private static string[] OptionSet22 = new string[]
		{
			StringLookup.Get(90273),
			StringLookup.Get(90328)
		};
		private static string[] OptionSet23 = new string[]
		{
			StringLookup.Get(90383),
			StringLookup.Get(90430),
			StringLookup.Get(90477)
		};
		private static string[] OptionSet24 = new string[]
		{
			StringLookup.Get(90524),
			StringLookup.Get(90579)
		};
		private static string[] OptionSet25 = new string[]
		{
			StringLookup.Get(90634)
		};
		private static string[] OptionSet26 = new string[]
		{
			StringLookup.Get(90673)
		};
		private static string[] OptionSet27 = new string[]
		{
			StringLookup.Get(90712)
		};
		private static string[] OptionSet28 = new string[]
		{
			StringLookup.Get(90751)
		};
		/// <summary>
		/// Static counter, post-incremented once per entry. Its initializer runs before any
		/// constructor reads it, so the first id handed out is 500.
		/// </summary>
		private static int nextFieldId = 500;

		/// <summary>
		/// Entry type used only once in the list, for key 56531, which `CollectLabels` emits when
		/// `NeedsForm33` is true. It fixes its choices and how it resolves indices.
		/// </summary>
		private class NamedEntry : FormField
		{
			/// <summary>
			/// Passes `true` as the base class's final flag, the same argument that most plain
			/// entries in the list receive.
			/// </summary>
			public NamedEntry(int id, string key, int index, string label, string description) : base(id, key, index, label, description, true)
			{
				// Builds a new array from the four default choices, so replacing or editing
				// `Choices` later does not touch the shared `DefaultChoices` array.
				this.Choices = new string[]
				{
					ItemCatalog.NamedEntry.DefaultChoices[0],
					ItemCatalog.NamedEntry.DefaultChoices[1],
					ItemCatalog.NamedEntry.DefaultChoices[2],
					ItemCatalog.NamedEntry.DefaultChoices[3]
				};
			}

			/// <summary>
			/// Adds names to the caller's collection and returns one index per added name. A null
			/// `names` throws as soon as the first `Add` runs.
			/// </summary>
			public override int[] ResolveIndices(StringCollection names)
			{
				int count = 3;
				// Only the first three default choices are added, not the fourth. The caller's
				// collection grows by three on each call.
				names.Add(ItemCatalog.NamedEntry.DefaultChoices[0]);
				names.Add(ItemCatalog.NamedEntry.DefaultChoices[1]);
				names.Add(ItemCatalog.NamedEntry.DefaultChoices[2]);
				// Every slot gets this entry's own `FieldIndex`. With count 3 and an index of 7,
				// the result is {7, 7, 7}.
				int[] array = new int[count];
				for (int i = 0; i < count; i++)
				{
					array[i] = this.FieldIndex;
				}
				return array;
			}

			/// <summary>
			/// Static and private to this nested type. It is built before the first `NamedEntry` is
			/// created, and all instances share it.
			/// </summary>
			private static string[] DefaultChoices = new string[]
			{
				StringLookup.Get(94584),
				StringLookup.Get(94623),
				StringLookup.Get(94662),
				StringLookup.Get(94701)
			};
		}
	}
}
