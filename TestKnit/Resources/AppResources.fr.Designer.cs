namespace TestKnit.Resources {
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
    internal class AppResources_fr {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources_fr() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TestKnit.Resources.AppResources.fr", typeof(AppResources_fr).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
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
        ///   Recherche une chaîne localisée semblable à Oui.
        /// </summary>
        internal static string YesWord {
            get {
                return ResourceManager.GetString("YesWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non.
        /// </summary>
        internal static string NoWord {
            get {
                return ResourceManager.GetString("NoWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fermer.
        /// </summary>
        internal static string CloseWord {
            get {
                return ResourceManager.GetString("CloseWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annuler.
        /// </summary>
        internal static string CancelWord {
            get {
                return ResourceManager.GetString("CancelWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OK.
        /// </summary>
        internal static string OkWord {
            get {
                return ResourceManager.GetString("OkWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci.
        /// </summary>
        internal static string ThankYouWord {
            get {
                return ResourceManager.GetString("ThankYouWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Envoyer le formulaire.
        /// </summary>
        internal static string SaveButton {
            get {
                return ResourceManager.GetString("SaveButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Confirmation.
        /// </summary>
        internal static string ConfirmationWord {
            get {
                return ResourceManager.GetString("ConfirmationWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chargement....
        /// </summary>
        internal static string LoadingWord {
            get {
                return ResourceManager.GetString("LoadingWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Rangs au total.
        /// </summary>
        internal static string MPMainStatLabel {
            get {
                return ResourceManager.GetString("MPMainStatLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Statistiques.
        /// </summary>
        internal static string MPMenuOne {
            get {
                return ResourceManager.GetString("MPMenuOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Menu ouvert.
        /// </summary>
        internal static string MPMenuTwo {
            get {
                return ResourceManager.GetString("MPMenuTwo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Partie.
        /// </summary>
        internal static string MPMultipartLabel {
            get {
                return ResourceManager.GetString("MPMultipartLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parties.
        /// </summary>
        internal static string MPMultipartsLabel {
            get {
                return ResourceManager.GetString("MPMultipartsLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Acheter 3.22$.
        /// </summary>
        internal static string MPBuyButton {
            get {
                return ResourceManager.GetString("MPBuyButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vous pouvez maintenant entrer des infos sur votre ouvrage....
        /// </summary>
        internal static string MPAnyProjectMsg {
            get {
                return ResourceManager.GetString("MPAnyProjectMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Donnez votre avis.
        /// </summary>
        internal static string MPTitleReview {
            get {
                return ResourceManager.GetString("MPTitleReview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aimez-vous l’application ?.
        /// </summary>
        internal static string MPQuestionReview {
            get {
                return ResourceManager.GetString("MPQuestionReview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Donnez votre avis.
        /// </summary>
        internal static string MPPositiveTitle {
            get {
                return ResourceManager.GetString("MPPositiveTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Super! Pourriez-vous consacrer une minute à partager votre avis sur l’application ? Cela nous aide beaucoup à faire de l’application meilleure pour vous !.
        /// </summary>
        internal static string MPPositiveMessage {
            get {
                return ResourceManager.GetString("MPPositiveMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à J’ai hâte de donner mon avis!.
        /// </summary>
        internal static string MPPositiveOptOne {
            get {
                return ResourceManager.GetString("MPPositiveOptOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Peut-être plus tard.
        /// </summary>
        internal static string MPPositiveOptTwo {
            get {
                return ResourceManager.GetString("MPPositiveOptTwo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Super.
        ///Nous valorisons tous les retours des utilisateurs.
        ///
        ///
        ///
        ///Notre application étant gratuite, vous pouvez avoir une chance de gagner un an d’accès premium!
        ///
        ///chaque fois que vous &lt;a href=&quot;target-link&quot;&gt;faites une recommandation positive&lt;/a&gt;, votre nom est ajouté à la liste du tirage au sort qui se produira à la fin de l’année.
        ///.
        /// </summary>
        internal static string MPNegativeMessage {
            get {
                return ResourceManager.GetString("MPNegativeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Toutes les parties du projet auront ce nombre de rangs.
        /// </summary>
        internal static string APPartPlaceholder {
            get {
                return ResourceManager.GetString("APPartPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter un projet.
        /// </summary>
        internal static string APTitleAdd {
            get {
                return ResourceManager.GetString("APTitleAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modifier le projet.
        /// </summary>
        internal static string APTitleEdit {
            get {
                return ResourceManager.GetString("APTitleEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choisir les parties.
        /// </summary>
        internal static string APPartsSelect {
            get {
                return ResourceManager.GetString("APPartsSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Seconde compteur.
        /// </summary>
        internal static string APSecondCounter {
            get {
                return ResourceManager.GetString("APSecondCounter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chronomètre.
        /// </summary>
        internal static string APStopwatch {
            get {
                return ResourceManager.GetString("APStopwatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Statut du projet.
        /// </summary>
        internal static string APStatus {
            get {
                return ResourceManager.GetString("APStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Taille des aiguilles.
        /// </summary>
        internal static string APNeedle {
            get {
                return ResourceManager.GetString("APNeedle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date du début.
        /// </summary>
        internal static string APDate {
            get {
                return ResourceManager.GetString("APDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Quelle laine ?.
        /// </summary>
        internal static string APYarn {
            get {
                return ResourceManager.GetString("APYarn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Quel Dye Lot ?.
        /// </summary>
        internal static string APDye {
            get {
                return ResourceManager.GetString("APDye", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Supprimer le projet.
        /// </summary>
        internal static string APDelete {
            get {
                return ResourceManager.GetString("APDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Êtes-vous sûr de vouloir supprimer ce projet et toutes les parties associées?.
        /// </summary>
        internal static string APMessagePopUpB {
            get {
                return ResourceManager.GetString("APMessagePopUpB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Séléction des parties.
        /// </summary>
        internal static string SPTitle {
            get {
                return ResourceManager.GetString("SPTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une partie.
        /// </summary>
        internal static string SPAddPartButton {
            get {
                return ResourceManager.GetString("SPAddPartButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à rangs &amp; !.
        /// </summary>
        internal static string SPRows {
            get {
                return ResourceManager.GetString("SPRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée pour le libellé d'un rang.
        /// </summary>
        internal static string SPRow {
            get {
                return ResourceManager.GetString("SPRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ouvrages.
        /// </summary>
        internal static string ASPPlaceholder {
            get {
                return ResourceManager.GetString("ASPPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Supprimer la partie.
        /// </summary>
        internal static string ASPDeleteButton {
            get {
                return ResourceManager.GetString("ASPDeleteButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ajouter une partie.
        /// </summary>
        internal static string ASPTitleAdd {
            get {
                return ResourceManager.GetString("ASPTitleAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Modifier cette partie.
        /// </summary>
        internal static string ASPTitleEdit {
            get {
                return ResourceManager.GetString("ASPTitleEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Limite atteinte.
        /// </summary>
        internal static string ASPTitlePopUpA {
            get {
                return ResourceManager.GetString("ASPTitlePopUpA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Soyez &lt;a href=&quot;target-link&quot;&gt;premium&lt;/a&gt; pour ajouter plus d&apos;une.
        /// </summary>
        internal static string ASPFormError {
            get {
                return ResourceManager.GetString("ASPFormError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Supprimer une partie un projet.
        /// </summary>
        internal static string ASPTitlePopUpB {
            get {
                return ResourceManager.GetString("ASPTitlePopUpB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Les versions gratuites sont limitées à un seul ouvrage.
        ///
        ///
        ///Soyez &lt;a href=&quot;target-link&quot;&gt;premium&lt;/a&gt; pour ajouter plus d&apos;une partie.
        /// </summary>
        internal static string ASPMessagePopUpA {
            get {
                return ResourceManager.GetString("ASPMessagePopUpA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Êtes-vous sûr de vouloir supprimer cette partie du projet?.
        /// </summary>
        internal static string ASPMessagePopUpB {
            get {
                return ResourceManager.GetString("ASPMessagePopUpB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à partie.
        /// </summary>
        internal static string RCUnitLabel {
            get {
                return ResourceManager.GetString("RCUnitLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réinit&amp;partie.
        /// </summary>
        internal static string RCReset {
            get {
                return ResourceManager.GetString("RCReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Notes.
        /// </summary>
        internal static string RCNotes {
            get {
                return ResourceManager.GetString("RCNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entrez ici des commentaires....
        /// </summary>
        internal static string RCNotesPlaceholder {
            get {
                return ResourceManager.GetString("RCNotesPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réinitialiser le temps.
        /// </summary>
        internal static string RCResetTimer {
            get {
                return ResourceManager.GetString("RCResetTimer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réinitialiser les rangs\parties.
        /// </summary>
        internal static string RCResetRows {
            get {
                return ResourceManager.GetString("RCResetRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réinitialiser le compteur de secondes.
        /// </summary>
        internal static string RCResetSecondCounter {
            get {
                return ResourceManager.GetString("RCResetSecondCounter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Menu des compteurs.
        /// </summary>
        internal static string CounterMenu {
            get {
                return ResourceManager.GetString("CounterMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réglages.
        /// </summary>
        internal static string SettingsMenu {
            get {
                return ResourceManager.GetString("SettingsMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Securisez vos projets.
        /// </summary>
        internal static string MenuMoreApp {
            get {
                return ResourceManager.GetString("MenuMoreApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Partager l&apos;app.
        /// </summary>
        internal static string MenuShareApp {
            get {
                return ResourceManager.GetString("MenuShareApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Donnez votre avis.
        /// </summary>
        internal static string MenuRateApp {
            get {
                return ResourceManager.GetString("MenuRateApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Partager l&apos;application.
        /// </summary>
        internal static string SharePopUpTitle {
            get {
                return ResourceManager.GetString("SharePopUpTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réglages.
        /// </summary>
        internal static string SettingsPageTitle {
            get {
                return ResourceManager.GetString("SettingsPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Utiliser le thême sombre.
        /// </summary>
        internal static string SettingsPageDarkMode {
            get {
                return ResourceManager.GetString("SettingsPageDarkMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Supprimer tous les projets.
        /// </summary>
        internal static string SettingsDeleteAllDbs {
            get {
                return ResourceManager.GetString("SettingsDeleteAllDbs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Supprimer tout !.
        /// </summary>
        internal static string SettingsDeleteDbButton {
            get {
                return ResourceManager.GetString("SettingsDeleteDbButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Identifiez-vous avec votre compte google, puis allez dans les paramètres de l&apos;application pour modifier votre mode d&apos;affichage.
        /// </summary>
        internal static string TroubleShootingThemeMessage {
            get {
                return ResourceManager.GetString("TroubleShootingThemeMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le thême ne semble pas agir ...
        /// </summary>
        internal static string TroubleShootingTheme {
            get {
                return ResourceManager.GetString("TroubleShootingTheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Acheter le code.
        /// </summary>
        internal static string ShopListMenu {
            get {
                return ResourceManager.GetString("ShopListMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Profils &amp; achats.
        /// </summary>
        internal static string ShopListPageTitle {
            get {
                return ResourceManager.GetString("ShopListPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merci d&apos;utiliser cette application. Si vous avez des suggestions, veuillez &lt;a href=&quot;target-link&quot;&gt;nous contacter&lt;/a&gt;. C&apos;est gratuit de s&apos;inscrire. Le code premium peut sauvegarder et synchroniser les projets entre plusieurs appareils. Un achat par utilisateur activera la synchronisation automatique des fichiers et écrans de sauvegarde à l&apos;aide du compte google.
        ///.
        /// </summary>
        internal static string ShopListPageFooter {
            get {
                return ResourceManager.GetString("ShopListPageFooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Êtes-vous actuellement en Europe?.
        /// </summary>
        internal static string ShopListPageLocationLabel {
            get {
                return ResourceManager.GetString("ShopListPageLocationLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non, choisissez cette option!.
        /// </summary>
        internal static string ShopListPageLocationDropdown {
            get {
                return ResourceManager.GetString("ShopListPageLocationDropdown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Autre région du monde (ROW).
        /// </summary>
        internal static string ShopListPageLocationROW {
            get {
                return ResourceManager.GetString("ShopListPageLocationROW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Allemagne.
        /// </summary>
        internal static string ShopListPageLocationDE {
            get {
                return ResourceManager.GetString("ShopListPageLocationDE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Luxembourg.
        /// </summary>
        internal static string ShopListPageLocationLU {
            get {
                return ResourceManager.GetString("ShopListPageLocationLU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Liechtenstein.
        /// </summary>
        internal static string ShopListPageLocationLI {
            get {
                return ResourceManager.GetString("ShopListPageLocationLI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Autriche.
        /// </summary>
        internal static string ShopListPageLocationAT {
            get {
                return ResourceManager.GetString("ShopListPageLocationAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Suisse.
        /// </summary>
        internal static string ShopListPageLocationSW {
            get {
                return ResourceManager.GetString("ShopListPageLocationSW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Statistiques des rangs.
        /// </summary>
        internal static string StatsPageTitle {
            get {
                return ResourceManager.GetString("StatsPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cette semaine.
        /// </summary>
        internal static string StatsPageMenuWeekly {
            get {
                return ResourceManager.GetString("StatsPageMenuWeekly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce mois.
        /// </summary>
        internal static string StatsPageMenuMonthly {
            get {
                return ResourceManager.GetString("StatsPageMenuMonthly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aujourd&apos;hui.
        /// </summary>
        internal static string TodayLabel {
            get {
                return ResourceManager.GetString("TodayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lundi.
        /// </summary>
        internal static string MondayLabel {
            get {
                return ResourceManager.GetString("MondayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mardi.
        /// </summary>
        internal static string TuesdayLabel {
            get {
                return ResourceManager.GetString("TuesdayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mercredi.
        /// </summary>
        internal static string WednesdayLabel {
            get {
                return ResourceManager.GetString("WednesdayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jeudi.
        /// </summary>
        internal static string ThursdayLabel {
            get {
                return ResourceManager.GetString("ThursdayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Vendredi.
        /// </summary>
        internal static string FridayLabel {
            get {
                return ResourceManager.GetString("FridayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Samdi.
        /// </summary>
        internal static string SaturdayLabel {
            get {
                return ResourceManager.GetString("SaturdayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Dimanche.
        /// </summary>
        internal static string SundayLabel {
            get {
                return ResourceManager.GetString("SundayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Janvier.
        /// </summary>
        internal static string JanuaryLabel {
            get {
                return ResourceManager.GetString("JanuaryLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Février.
        /// </summary>
        internal static string FebruaryLabel {
            get {
                return ResourceManager.GetString("FebruaryLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mars.
        /// </summary>
        internal static string MarchLabel {
            get {
                return ResourceManager.GetString("MarchLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Avril.
        /// </summary>
        internal static string AprilLabel {
            get {
                return ResourceManager.GetString("AprilLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mai.
        /// </summary>
        internal static string MayLabel {
            get {
                return ResourceManager.GetString("MayLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Juin.
        /// </summary>
        internal static string JuneLabel {
            get {
                return ResourceManager.GetString("JuneLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Juillet.
        /// </summary>
        internal static string JulyLabel {
            get {
                return ResourceManager.GetString("JulyLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Août.
        /// </summary>
        internal static string AugustLabel {
            get {
                return ResourceManager.GetString("AugustLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Septembre.
        /// </summary>
        internal static string SeptemberLabel {
            get {
                return ResourceManager.GetString("SeptemberLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Octobre.
        /// </summary>
        internal static string OctoberLabel {
            get {
                return ResourceManager.GetString("OctoberLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Novembre.
        /// </summary>
        internal static string NovemberLabel {
            get {
                return ResourceManager.GetString("NovemberLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Décembre.
        /// </summary>
        internal static string DecemberLabel {
            get {
                return ResourceManager.GetString("DecemberLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Acheter le code.
        /// </summary>
        internal static string BPTitle {
            get {
                return ResourceManager.GetString("BPTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Plusieurs projets.
        /// </summary>
        internal static string BPListItemA {
            get {
                return ResourceManager.GetString("BPListItemA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pages pour projet multi-parties.
        /// </summary>
        internal static string BPListItemB {
            get {
                return ResourceManager.GetString("BPListItemB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chronomètre et compteur de secondes.
        /// </summary>
        internal static string BPListItemC {
            get {
                return ResourceManager.GetString("BPListItemC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Synchronisation des données.
        /// </summary>
        internal static string BPListItemD {
            get {
                return ResourceManager.GetString("BPListItemD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sauvegarde des données.
        /// </summary>
        internal static string BPListItemE {
            get {
                return ResourceManager.GetString("BPListItemE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Utilisation possible sur plusieurs appareils.
        /// </summary>
        internal static string BPListItemF {
            get {
                return ResourceManager.GetString("BPListItemF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Statistiques étendues. (Bientôt disponible).
        /// </summary>
        internal static string BPListItemG {
            get {
                return ResourceManager.GetString("BPListItemG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Acheter.
        /// </summary>
        internal static string BPButtonLabel {
            get {
                return ResourceManager.GetString("BPButtonLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Essayer à nouveau.
        /// </summary>
        internal static string BPButtonRestoreLabel {
            get {
                return ResourceManager.GetString("BPButtonRestoreLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Oups! Une erreur est survenue.
        /// </summary>
        internal static string BPButtonLabelError {
            get {
                return ResourceManager.GetString("BPButtonLabelError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur!.
        /// </summary>
        internal static string BPErrorLabel {
            get {
                return ResourceManager.GetString("BPErrorLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le code premium vous permettra d&apos;acheter une ouverture par utilisateur pour chaque fonctionnalité sur chaque appareil.
        ///
        ///
        ///Les achats sont réalisés via un compte google. Les deux premiers appareils doivent être enregistrés à l&apos;aide du même compte google pour activer la synchronisation des fichiers de sauvegarde. Une fois l&apos;achat validé, tous les écrans seront débloqués mais un seul ouvrage également (soyez &lt;a href=&quot;target-link&quot;&gt;premium&lt;/a&gt; pour créer des ouvrages illimités).
        ///
        ///
        ///Achat unique: Payer le prix une fois pour le code premium.
        ///
        ///
        ///Abonnement: Payer un montant mensuel (trois mois de base obligatoires).
        ///
        ///
        ///Le coût est converti à partir d&apos;un prix cible (Euro). Les taux de change s&apos;appliquent lorsque vous essayez d&apos;acheter une fonctionnalité.
        ///Au moment de votre achat, vous serez en mesure de confirmer le coût.
        ///
        ///
        ///Si vous êtes à l&apos;étranger, commutez les options.
        ///
        ///
        ///Les options sont en Euro parce que le service payant est hébergé en Europe.
        ///
        ///
        ///Les achats sont initiés lors de la prise de votre souscription, cependant vous forcez cette souscription en appliquant le code localement pour chaque fonctionnalité.
        ///
        ///
        ///Quand votre souscription prendra fin, le code premium ne &lt;h&gt;fonctionnera pas&lt;/h&gt; pour débloquer les fonctionnalités d&apos;achat.
        ///.
        /// </summary>
        internal static string BPBuyMessageA {
            get {
                return ResourceManager.GetString("BPBuyMessageA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annulez votre souscription dans les paramètres de google.
        /// </summary>
        internal static string BPBuyMessageB {
            get {
                return ResourceManager.GetString("BPBuyMessageB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Articles achetés sur un autre appareil.
        ///
        ///
        ///Si vos articles achetés ne sont pas déverrouillés, appliquez le code premium sur l&apos;appareil que vous utilisez maintenant.
        ///
        ///
        ///Appliquez le code en cliquant sur : &apos;Acheter à nouveau&apos;
        ///
        ///
        ///Si votre abonnement est encore valide, le code sera appliqué immédiatement.
        ///.
        /// </summary>
        internal static string BPBuyMessageC {
            get {
                return ResourceManager.GetString("BPBuyMessageC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le code premium vous permettra d&apos;acheter une ouverture par utilisateur pour chaque fonctionnalité sur chaque appareil.
        ///
        ///
        ///Les achats sont réalisés via un compte google. Les deux premiers appareils doivent être enregistrés à l&apos;aide du même compte google pour activer la synchronisation des fichiers de sauvegarde. Une fois l&apos;achat validé, tous les écrans seront fonctionnels mais un seul ouvrage également (soyez &lt;FUll href=&quot;target-link&quot;&gt;premium&lt;/a&gt; pour ajouter d&apos;autres).
        ///
        ///
        ///Achat unique: Payer le prix une fois pour le code premium.
        ///
        ///
        ///Abonnement: Payer un montant mensuel (trois mois de base obligatoires).
        ///
        ///
        ///Le coût est converti à partir d&apos;un prix cible (Euro). Les taux de change s&apos;appliquent lorsque vous essayez d&apos;acheter une fonctionnalité.
        ///Au moment de votre achat, vous serez en mesure de confirmer le coût.
        ///
        ///
        ///Si vous êtes à l&apos;étranger, commutez les options.
        ///
        ///
        ///Les options sont en Euro parce que le service payant est hébergé en Europe.
        ///
        ///
        ///Les achats sont initiés lors de la prise de votre souscription, cependant vous forcez cette souscription en appliquant le code localement pour chaque fonctionnalité.
        ///
        ///
        ///Quand votre souscription prendra fin, le code premium ne &lt;h&gt;fonctionnera pas&lt;/h&gt; pour débloquer les fonctionnalités d&apos;achat.
        ///.
        /// </summary>
        internal static string BPBuyMessageD {
            get {
                return ResourceManager.GetString("BPBuyMessageD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre achat a déjà été vérifié.
        ///
        ///Si vos options prémiums ne sont pas déverrouillées, appliquez le code premium sur l&apos;appareil en cliquant sur &quot;Appliquer le code premium&quot;.
        ///
        ///
        ///Si votre abonnement est encore valide, le code sera appliqué immédiatement.
        ///.
        /// </summary>
        internal static string BPBuyMessageE {
            get {
                return ResourceManager.GetString("BPBuyMessageE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Évaluez l&apos;application!
        ///
        ///Les utilisateurs sont les seuls à récupérer le code Premium dans le tableau de partition (i.e., etoileage=5, /BuycodePremium).
        ///
        ///Si vous avez partagé votre achat avec un autre utilisateur votre code partagé sera mis à jour à chaque fois que vous mettez à jour votre commentaire.
        ///
        ///Les clients étant permanent recevront les modifications jusque-là tant qu&apos;ils resteront premiums.
        ///
        ///remarque: cela a été modifié depuis que je vais avoir plusieurs codes premiums flottant autour.
        ///.
        /// </summary>
        internal static string BPBuyMessageF {
            get {
                return ResourceManager.GetString("BPBuyMessageF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Donner mon avis.
        /// </summary>
        internal static string BPBuyMessageG {
            get {
                return ResourceManager.GetString("BPBuyMessageG", resourceCulture);
            }
        }
    }
}
